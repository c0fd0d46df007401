/*
 * Holds one questionnaire run's answers, together with a total score array, a data type string and
 * a count of back-button presses.
 */
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CCQ
{
    public sealed class CcqTrackerContent : TrackerContent<CcqTrackerAnswer>
    {
        [BsonElement("total_scores")]
        public int[] TotalScores { get; set; } = null!;

        [BsonElement("data_type")]
        public string DataType { get; set; } = null!;

        [BsonElement("back_button_pressed")]
        public int BackButtonPressed { get; set; }

        /// <summary>
        /// The constructor starts AnswerList empty, while TotalScores and DataType stay null until
        /// set.
        /// </summary>
        public CcqTrackerContent()
        {
            AnswerList = new List<CcqTrackerAnswer>();
        }
    }
}
