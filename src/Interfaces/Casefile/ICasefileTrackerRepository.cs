/*
 * Declares the repository for TrackerInPlayer documents that hold CasefileTrackerContent,
 * inheriting IBaseMongoRepository with no members of its own.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.Casefile;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Interfaces.Casefile
{
    public interface ICasefileTrackerRepository : IBaseMongoRepository<TrackerInPlayer<CasefileTrackerContent>>
    {
    }
}
