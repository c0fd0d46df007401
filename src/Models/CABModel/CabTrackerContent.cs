/*
 * Records one quiz attempt, with its start and end times and an uploaded file reference. The base
 * class supplies the list of CabTrackerAnswer entries.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CABModel
{
    public sealed class CabTrackerContent : TrackerContent<CabTrackerAnswer>
    {
        [BsonElement("time_start")]
        public DateTime TimeStart { get; set; }

        [BsonElement("time_end")]
        public DateTime TimeEnd { get; set; }

        /// <summary>
        /// FileSubmission starts as an empty string rather than null.
        /// </summary>
        [BsonElement("file_submission")]
        public string FileSubmission { get; set; } = string.Empty;

        /// <summary>
        /// The constructor creates an empty AnswerList, so answers can be added to a new instance
        /// without a null check.
        /// </summary>
        public CabTrackerContent()
        {
            AnswerList = new List<CabTrackerAnswer>();
        }
    }
}
