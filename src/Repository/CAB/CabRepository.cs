/*
 * Declares two repositories on the MythicRepository database: one for CabModel content, passed
 * "CAB", and one for per-player CAB progress, passed "UserProgressCABTracker".
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Repository.CAB
{
    internal sealed class CabRepository : BaseMongoRepository<CabModel>, ICabRepository
    {
        public CabRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "CAB", logger, errorFactory)
        {
        }
    }

    /// <summary>
    /// Items are TrackerInPlayer wrappers, so each document ties a PlayerId, held in BSON as an
    /// ObjectId, to its CabTrackerContent data.
    /// </summary>
    internal sealed class CabTrackerRepository : BaseMongoRepository<TrackerInPlayer<CabTrackerContent>>, ICabTrackerRepository
    {
        public CabTrackerRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "UserProgressCABTracker", logger, errorFactory)
        {
        }
    }
}
