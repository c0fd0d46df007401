/*
 * Gives MythicCasefileModel documents a repository through the generic Mongo base, passing the
 * MythicRepository database name and the literal "MythicCasefile".
 */
using Mythic.Core.Log.Logger;
using Mythic.Core.Log.Utils;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.MythicCasefile;
using Mythic.Repo.Api.Common.Models.MythicCasefile;

namespace Mythic.Repo.Api.Common.Repositories.MythicCasefile
{
    internal sealed class MythicCasefileRepository : BaseMongoRepository<MythicCasefileModel>, IMythicCasefileRepository
    {
        /// <summary>
        /// This constructor takes the concrete CoreLogger and ErrorFactory classes rather than
        /// interfaces, so callers must supply those exact types.
        /// </summary>
        public MythicCasefileRepository(MongoDbConnector mongoDbConnector, CoreLogger logger, ErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "MythicCasefile", logger, errorFactory)
        {
        }
    }
}
