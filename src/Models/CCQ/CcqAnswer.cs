using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Core.MongoDB.Models;

namespace Mythic.Repo.Api.Common.Models.CCQ {
    /// <summary>
    /// One answer option of a questionnaire question.
    /// </summary>
    public sealed class CcqAnswer : BaseMongoModel
    {
        [BsonElement("label")]
        public string Label { get; set; }

        /// <summary>
        /// One score per scoring axis; its length is expected to match the tracker's TotalScores.
        /// </summary>
        [BsonElement("scores")]
        public int[] Scores { get; set; }

        /// <summary>
        /// Null until the answer is given a question to lead to.
        /// </summary>
        [BsonElement("next_question_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string NextQuestionId { get; set; } = null!;

        [BsonElement("is_bouncer_answer")]
        public bool IsBouncerAnswer { get; set; }
    }
}
