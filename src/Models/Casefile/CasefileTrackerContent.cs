/*
 * Holds a casefile run's answers as a list of CasefileTrackerAnswer entries. The constructor
 * starts this list empty so callers can add to it at once.
 */
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Common.Models.ProgressTracker;
using System.Collections.Generic;

namespace Mythic.Repo.Api.Common.Models.Casefile
{
    public sealed class CasefileTrackerContent : TrackerContent<CasefileTrackerAnswer>
    {
        public CasefileTrackerContent()
        {
            AnswerList = new List<CasefileTrackerAnswer>();
        }
    }
}
