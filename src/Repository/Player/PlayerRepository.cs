/*
 * Gives PlayerModel documents a repository by passing the MythicRepository database name and the
 * literal "Player" to the generic Mongo base class.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Models.Player;

namespace Mythic.Repo.Api.Common.Repository.Player
{
    internal sealed class PlayerRepository : BaseMongoRepository<PlayerModel>, IPlayerRepository
    {
        /// <summary>
        /// The class has no members of its own; this constructor forwards everything.
        /// </summary>
        public PlayerRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "Player", logger, errorFactory)
        {
        }
    }
}
