/*
 * Specialises the generic progress tracker with CcqTrackerContent entries and adds no members of
 * its own.
 */
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CCQ {
    public sealed class CcqTracker : Tracker<CcqTrackerContent>
    {
    }
}
