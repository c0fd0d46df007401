/*
 * Records a player's answer to a casefile entry by extending AnswerWithString with timing, an
 * unlocked flag and an attempt count.
 */
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Common.Models.Casefile {
    public sealed class CasefileTrackerAnswer : AnswerWithString
    {
        [BsonElement("time")]
        public AnswerTime Time { get; set; }

        [BsonElement("unlocked")]
        public bool Unlocked { get; set; } = false;

        [BsonElement("attempts")]
        public int Attempts { get; set; } = 0;

        /// <summary>
        /// The constructor sets Time's start and end to DateTime.MinValue, so Time is not null on a
        /// new instance. Unlocked and Attempts repeat their initialiser values.
        /// </summary>
        public CasefileTrackerAnswer()
        {
            Time = new AnswerTime() { Start = System.DateTime.MinValue, End = System.DateTime.MinValue };
            Unlocked = false;
            Attempts = 0;
        }
    }
}
