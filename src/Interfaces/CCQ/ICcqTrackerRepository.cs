/*
 * Declares the repository for TrackerInPlayer documents that hold CcqTrackerContent, inheriting
 * IBaseMongoRepository with no members of its own.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Interfaces.CCQ
{
    public interface ICcqTrackerRepository : IBaseMongoRepository<TrackerInPlayer<CcqTrackerContent>>
    {
    }
}
