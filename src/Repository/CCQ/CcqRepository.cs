/*
 * Declares two repositories on the MythicRepository database: one for CcqModel content, passed
 * "CCQ", and one for per-player CCQ progress, passed "UserProgressCCQTracker".
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Repository.CCQ
{
    internal sealed class CcqRepository : BaseMongoRepository<CcqModel>, ICcqRepository
    {
        public CcqRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "CCQ", logger, errorFactory)
        {
        }
    }

    /// <summary>
    /// Items are TrackerInPlayer wrappers, so each document ties a PlayerId, held in BSON as an
    /// ObjectId, to its CcqTrackerContent data.
    /// </summary>
    internal sealed class CcqTrackerRepository : BaseMongoRepository<TrackerInPlayer<CcqTrackerContent>>, ICcqTrackerRepository
    {
        public CcqTrackerRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "UserProgressCCQTracker", logger, errorFactory)
        {
        }
    }
}
