/*
 * Specialises the generic progress tracker with CasefileTrackerContent entries and adds no members
 * of its own.
 */
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.Casefile
{
    public sealed class CasefileTracker : Tracker<CasefileTrackerContent>
    {
    }
}
