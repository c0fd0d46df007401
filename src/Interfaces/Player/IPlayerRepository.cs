/*
 * Declares the repository contract for PlayerModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.Player;

namespace Mythic.Repo.Api.Common.Interfaces.Player
{
    public interface IPlayerRepository : IBaseMongoRepository<PlayerModel>
    {
    }
}
