/*
 * Gives BaseMythicModel documents a repository by passing the MythicRepository database name and
 * the literal "BaseMythic" to the generic Mongo base class.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Models.BaseMythic;

namespace Mythic.Repo.Api.Common.Repositories.BaseMythic
{
    internal sealed class BaseMythicRepository : BaseMongoRepository<BaseMythicModel>, IBaseMythicRepository
    {
        /// <summary>
        /// The class adds no members beyond this constructor, which passes its dependencies
        /// straight to the base.
        /// </summary>
        public BaseMythicRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "BaseMythic", logger, errorFactory)
        {
        }
    }
}
