using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Answer representation for <see cref="Question"/>
    /// <para>Designed for case file question</para>
    /// </summary>
    public class AnswerWithString : Question
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set answer given
        /// <para>Value : 1, 2, or 3</para>
        /// </summary>
        [BsonElement("answer_taken")]
        public string AnswerTaken { get; set; } = string.Empty;
    }
}
