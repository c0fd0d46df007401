/*
 * Gives VoteModel documents a repository by passing the MythicRepository database name and the
 * literal "Vote" to the generic Mongo base class.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.Vote;
using Mythic.Repo.Api.Common.Models.VoteModel;

namespace Mythic.Repo.Api.Common.Repositories.Vote
{
    internal sealed class VoteRepository : BaseMongoRepository<VoteModel>, IVoteRepository
    {
        /// <summary>
        /// The constructor only forwards its dependencies to the base.
        /// </summary>
        public VoteRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "Vote", logger, errorFactory)
        {
        }
    }
}
