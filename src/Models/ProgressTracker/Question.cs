using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Standard question representation for <see cref="Tracker{T}"/>
    /// </summary>
    public class Question
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set question id
        /// </summary>
        [BsonElement("question_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string? QuestionId { get; set; } = null;
    }
}
