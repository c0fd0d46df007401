/*
 * Holds an article's two text bodies, stored in MongoDB under the element names locked and
 * unlocked.
 */
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Mythic.Repo.Api.Common.Models.Article
{
    public sealed class ArticleContent
    {
        [BsonElement("locked")]
        public string Locked { get; set; }

        [BsonElement("unlocked")]
        public string Unlocked { get; set; }
    }
}
