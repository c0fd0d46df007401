using MongoDB.Bson.Serialization.Attributes;
using Mythic.Core.MongoDB.Models;
using Mythic.Repo.Api.Common.Enums;

namespace Mythic.Repo.Api.Common.Models.VoteModel
{
    /// <summary>
    /// Vote model representation for document schema
    /// </summary>
    public sealed class VoteModel : BaseMongoModel
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or Set <see cref="Article.ArticleModel"/> _id
        /// </summary>
        [BsonElement("article_id")]
        public string ArticleId { get; set; }

        /// <summary>
        /// Get or set player id
        /// </summary>
        [BsonElement("player_id")]
        public string PlayerId { get; set; }

        /// <summary>
        /// Get or set vote type
        /// <para>Vote type as enum</para>
        /// <para>Value : 0 = Normal, 1 = Featured </para>
        /// </summary>
        [BsonElement("vote_type")]
        public VoteTypeEnum VoteType { get; set; }
    }
}
