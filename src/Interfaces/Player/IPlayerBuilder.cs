/*
 * Declares steps that fill a PlayerModel's trackers, either one tracker kind at a time or all at
 * once, each returning a PlayerModel.
 */
using Mythic.Repo.Api.Common.Models.Player;

namespace Mythic.Repo.Api.Common.Interfaces.Player
{
    public interface IPlayerBuilder
    {
        Task<PlayerModel> PopulateWithCasefileTracker(PlayerModel player);
        Task<PlayerModel> PopulateWithCabTracker(PlayerModel player);
        Task<PlayerModel> PopulateWithCcqTracker(PlayerModel player);
        Task<PlayerModel> PopulateWithTrackers(PlayerModel player);
    }
}
