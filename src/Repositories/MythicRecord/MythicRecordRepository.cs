/*
 * Gives MythicRecordModel documents a repository by passing the MythicRepository database name and
 * the literal "MythicRecord" to the generic Mongo base class.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.MythicRecord;
using Mythic.Repo.Api.Common.Models.MythicRecord;

namespace Mythic.Repo.Api.Common.Repositories.MythicRecord
{
    internal sealed class MythicRecordRepository : BaseMongoRepository<MythicRecordModel>, IMythicRecordRepository
    {
        /// <summary>
        /// The class adds no members of its own; dependencies go unchanged to the base.
        /// </summary>
        public MythicRecordRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "MythicRecord", logger, errorFactory)
        {
        }
    }
}
