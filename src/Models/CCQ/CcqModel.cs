/*
 * Stores one question of a questionnaire, with its text, nuance comments, progression and answers.
 * An ObjectId points to the next question, and flags and a progress range mark bouncer questions.
 */
using System.Collections.Generic;
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;

namespace Mythic.Repo.Api.Common.Models.CCQ {
    public sealed class CcqModel : BaseMongoModel
    {
        /// <summary>
        /// NextQuestionId is stored as an ObjectId, so any non-null value must be a valid ObjectId
        /// hex string.
        /// </summary>
        [BsonElement("next_question_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string NextQuestionId { get; set; } = null!;

        [BsonElement("question_id_label")]
        public string QuestionIdLabel { get; set; } = null!;

        [BsonElement("question")]
        public string Question { get; set; } = null!;

        [BsonElement("nuance_comments")]
        public string[] NuanceComments { get; set; } = null!;

        [BsonElement("progression")]
        public int Progression { get; set; }

        [BsonElement("answers")]
        public List<CcqAnswer> Answers { get; set; } = null!;

        /// <summary>
        /// IsHalfQuestion and IsBouncer start false, and both bouncer progress bounds start at
        /// zero.
        /// </summary>
        [BsonElement("is_half_question")]
        public bool IsHalfQuestion { get; set; } = false;

        [BsonElement("is_bouncer")]
        public bool IsBouncer { get; set; } = false;

        [BsonElement("bouncer_min_progress")]
        public int BouncerMinProgress { get; set; } = 0;

        [BsonElement("bouncer_max_progress")]
        public int BouncerMaxProgress { get; set; } = 0;
    }
}
