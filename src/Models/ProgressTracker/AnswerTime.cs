using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// This holds a start and end pair for one answer. Both are non-nullable, so an unset value
    /// reads as DateTime.MinValue.
    /// </summary>
    public class AnswerTime
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set answer starting time
        /// </summary>
        [BsonElement("start")]
        public DateTime Start { get; set; }

        /// <summary>
        /// Get or set answer end time
        /// </summary>
        [BsonElement("end")]
        public DateTime End { get; set; }
    }
}
