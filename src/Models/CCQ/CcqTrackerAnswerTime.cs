/*
 * Extends the base answer timing with a list of tab start and close records, which stays null
 * until assigned.
 */
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CCQ
{
    public sealed class CcqTrackerAnswerTime : AnswerTime
    {
        [BsonElement("tab_tracker")]
        public List<CcqTabTrackerData> TabTracker { get; set; }
    }
}
