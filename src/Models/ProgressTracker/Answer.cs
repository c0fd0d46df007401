using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Standard answer representation for <see cref="Question"/>
    /// </summary>
    public class Answer
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set answer given
        /// <para>Value : -1 = N/A, 0 = Denied, 100 = Agree</para>
        /// </summary>
        [BsonElement("answer_taken")]
        public int? AnswerTaken { get; set; }
    }
}
