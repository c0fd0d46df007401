/*
 * Declares two repositories on the MythicRepository database: one for CasefileModel documents,
 * passed the name "CaseFile", and one for per-player casefile progress, passed
 * "UserProgressCasefileTracker".
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.Casefile;
using Mythic.Repo.Api.Common.Models.Casefile;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Repositories.Casefile
{
    internal sealed class CasefileRepository : BaseMongoRepository<CasefileModel>, ICasefileRepository
    {
        public CasefileRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "CaseFile", logger, errorFactory)
        {
        }
    }

    /// <summary>
    /// Each stored item is a TrackerInPlayer, so one document links a PlayerId, held in BSON as an
    /// ObjectId, to its CasefileTrackerContent data.
    /// </summary>
    internal sealed class CasefileTrackerRepository : BaseMongoRepository<TrackerInPlayer<CasefileTrackerContent>>, ICasefileTrackerRepository
    {
        public CasefileTrackerRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "UserProgressCasefileTracker", logger, errorFactory)
        {
        }
    }
}
