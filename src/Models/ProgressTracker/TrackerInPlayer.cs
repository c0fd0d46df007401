using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Core.MongoDB.Models;
using Mythic.Repo.Api.Common.Models.Player;

namespace Mythic.Repo.Api.Common.Models.ProgressTracker
{
    /// <summary>
    /// Standard tracker representation for a document, for example <see cref="PlayerModel"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TrackerInPlayer<T> : BaseMongoModel
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set player id
        /// </summary>
        [BsonElement("player_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string PlayerId { get; set; }

        /// <summary>
        /// Get or set tracker data
        /// </summary>
        [BsonElement("data")]
        public T Data { get; set; }
    }
}
