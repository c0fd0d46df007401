/*
 * Declares the repository for TrackerInPlayer documents that hold CabTrackerContent, inheriting
 * IBaseMongoRepository with no members of its own.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Interfaces.CAB
{
    public interface ICabTrackerRepository : IBaseMongoRepository<TrackerInPlayer<CabTrackerContent>>
    {
    }
}
