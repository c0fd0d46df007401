/*
 * Defines the common MongoDB record that links an article to its type, author, progress, points
 * and status. MythicArticleData pairs this record with a typed article payload.
 */
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using Mythic.Repo.Api.Common.Enums;

namespace Mythic.Repo.Api.Common.Models.BaseMythic
{
    public class BaseMythicModel : BaseMongoModel
    {

        /// <summary>
        /// ArticleId is a string in C# but is stored as an ObjectId, so a non-null value must be a
        /// valid 24-character hex ObjectId string to serialize.
        /// </summary>
        [BsonElement("article_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string ArticleId { get; set; }

        [BsonElement("article_type")]
        public ArticleTypeEnum ArticleType { get; set; }

        [BsonElement("author_account_id")]
        public string AuthorAccountId { get; set; }

        [BsonElement("active_data")]
        public short ActiveData { get; set; } = 0;

        [BsonElement("active_data_url")]
        public string ActiveDataUrl { get; set; }

        [BsonElement("submission_progress")]
        public SubmissionProgressEnum SubmissionProgress { get; set; }

        [BsonElement("code")]
        public string Code { get; set; }

        [BsonElement("author_nick_name")]
        public string AuthorNickName { get; set; }

        [BsonElement("point")]
        public int Point { get; set; }

        [BsonElement("status")]
        public ArticleStatusEnum Status { get; set; }

        /// <summary>
        /// IsDeleted defaults to false, so a new record is written as not deleted.
        /// </summary>
        [BsonElement("is_deleted")]
        public bool IsDeleted { get; set; } = false;
    }
}
