/*
 * Stores an archetype number with an array of int article ids. Archetype is kept under the element
 * name architype.
 */
using Mythic.Core.MongoDB.Models;
using Mythic.Repo.Api.Common.Models.Player;
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.Casefile {
    public sealed class CasefileModel : BaseMongoModel {

        [BsonElement("architype")]
        public int Archetype { get; set; }

        [BsonElement("article_ids")]
        public int[] ArticleIds { get; set; }
    }
}
