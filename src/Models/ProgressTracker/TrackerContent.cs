using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Standard tracker content for <see cref="Question"/> data
    /// </summary>
    /// <typeparam name="T">Inherit from <see cref="Answer"/></typeparam>
    public class TrackerContent<T> : Question
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or Set starting time for specific question
        /// </summary>
        [BsonElement("active_data")]
        public int ActiveData { get; set; }

        /// <summary>
        /// Get or set total score
        /// </summary>
        [BsonElement("total_score")]
        public int TotalScore { get; set; }

        /// <summary>
        /// Get or set answer list
        /// </summary>
        [BsonElement("answer_list")]
        public List<T>? AnswerList { get; set; }
    }
}
