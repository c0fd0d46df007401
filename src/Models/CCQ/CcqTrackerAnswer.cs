/*
 * Records a player's answer to one questionnaire question. It holds a score array, timing with tab
 * tracking, the question's ObjectId and an optional revised answer.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CCQ {
    public class CcqTrackerAnswer : Answer
    {
        [BsonElement("scores")]
        public int[] Scores { get; set; } = null!;

        [BsonElement("time")]
        public CcqTrackerAnswerTime Time { get; set; }

        /// <summary>
        /// QuestionId is stored as an ObjectId, so it must be a valid ObjectId string when it is
        /// set.
        /// </summary>
        [BsonElement("question_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string QuestionId { get; set; } = null!;

        /// <summary>
        /// RevisedAnswerTaken is a nullable int that starts null.
        /// </summary>
        [BsonElement("revised_answer_taken")]
        public Nullable<int> RevisedAnswerTaken { get; set; } = null!;
    }
}
