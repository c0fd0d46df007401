/*
 * Defines a stored quiz. CabModel holds a list of CabQuizData questions, each with a list of
 * CabQuizAnswer options and their scores, plus instruction text. CabTrackerAnswer extends the
 * progress tracker's Answer with the score, type and short-answer text a player gave.
 */
using System;
using System.Collections.Generic;
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.CABModel {
    public sealed class CabModel : BaseMongoModel {

        [BsonElement("type")]
        public int Type { get; set; } = 0;

        /// <summary>
        /// Quiz, Label, QuestionIdLabel, Question and Answers are initialised with null!, so they
        /// stay null until the driver or the caller fills them.
        /// </summary>
        [BsonElement("quiz")]
        public List<CabQuizData> Quiz { get; set; } = null!;

        [BsonElement("submission_instruction")]
        public string SubmissionInstruction { get; set; }

        [BsonElement("game_instruction")]
        public string GameInstruction { get; set; }
    }
    public sealed class CabQuizAnswer
    {
        [BsonElement("label")]
        public string Label { get; set; } = null!;

        /// <summary>
        /// Each answer carries a single int score here, whereas CcqAnswer keeps an int array.
        /// </summary>
        [BsonElement("scores")]
        public int Scores { get; set; } = 0;
    }

    public sealed class CabQuizData
    {
        [BsonElement("question_id_label")]
        public string QuestionIdLabel { get; set; } = null!;

        [BsonElement("question")]
        public string Question { get; set; } = null!;

        [BsonElement("progression")]
        public int Progression { get; set; }

        [BsonElement("answers")]
        public List<CabQuizAnswer> Answers { get; set; } = null!;

        [BsonElement("type")]
        public int Type { get; set; }
    }

    public class CabTrackerAnswer : Answer
    {
        [BsonElement("score")]
        public int Score { get; set; } = 0;

        [BsonElement("type")]
        public int Type { get; set; }

        /// <summary>
        /// The element name shortAnswerTaken is camelCase, unlike the snake_case names elsewhere,
        /// so stored documents must use that exact spelling.
        /// </summary>
        [BsonElement("shortAnswerTaken")]
        public string ShortAnswerTaken { get; set; }
    }
}
