/*
 * Builds a PlayerModel for unit tests with a fixed id, a fixed account id and a new PlayerTracker.
 * The public constants let tests compare results against the same values.
 */
using Mythic.Repo.Api.Common.Models.Player;

namespace Mythic.Repo.Api.Common.UnitTest.Mocks
{
    public static class PlayerModelMock
    {
        public static readonly string PlayerId = "628e133d35d3cd50c2d2edc5";
        public static readonly string AccountId = "agt.63fcdaf2f51f4e519396fe1ad5561403";

        /// <summary>
        /// Each call returns a new instance, so one test can change its player without affecting
        /// another.
        /// </summary>
        public static PlayerModel Player()
        {
            return new PlayerModel()
            {
                Id = PlayerId,
                AccountId = AccountId,
                Tracker = new PlayerTracker()
            };
        }
    }
}
