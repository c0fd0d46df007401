/*
 * Describes an article as stored in MongoDB, with its author, content, folder, points and status.
 * It nests a SubmissionData document that holds the submission essay, author account, active data
 * and progress. Several ints and flags start at zero or false, so a new instance carries those
 * values until they are set.
 */
using System;
using System.Collections.Generic;
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using Mythic.Repo.Api.Common.Enums;

namespace Mythic.Repo.Api.Common.Models.Article
{
    public class BaseArticleModel : BaseMongoModel
    {
        [BsonElement("code")]
        public string Code { get; set; }

        [BsonElement("author_nick_name")]
        public string AuthorNickName { get; set; }

        [BsonElement("document_links")]
        public List<string> DocumentLinks { get; set; }

        [BsonElement("title")]
        public string Title { get; set; }

        [BsonElement("content")]
        public ArticleContent Content { get; set; }

        [BsonElement("type")]
        public int Type { get; set; } = 0;
        
        [BsonElement("code_count")]
        public long CodeCount { get; set; }
        
        /// <summary>
        /// This element name is spelled Password with a capital P, unlike the snake_case names
        /// around it.
        /// </summary>
        [BsonElement("Password")]
        public string Password { get; set; }
        
        [BsonElement("folder")]
        public FolderTypeEnum Folder { get; set; }
        
        [BsonElement("article_classification")]
        public int ArticleClassification { get; set; } = 0;
        
        [BsonElement("status")]
        public int Status { get; set; }
        
        [BsonElement("featured_flag")]
        public bool FeaturedFlag { get; set; } = false;

        [BsonElement("secondary_classification")]
        public int SecondaryClassification { get; set; } = 0;

        [BsonElement("mythic_type")]
        public int MythicType { get; set; } = 0;

        [BsonElement("point")]
        public int Point { get; set; } = 0;

        /// <summary>
        /// SubmissionData and its string members are initialised with null!, which only silences
        /// nullable warnings, so they are still null on a new instance.
        /// </summary>
        [BsonElement("submission_data")]
        public SubmissionData SubmissionData { get; set; } = null!;
    }

    public sealed class SubmissionData
    {
        [BsonElement("essay")]
        public string Essay { get; set; } = null!;

        [BsonElement("author_account_id")]
        public string AuthorAccountId { get; set; } = null!;

        /// <summary>
        /// ActiveData is a string here, whereas BaseMythicModel stores active_data as a short.
        /// </summary>
        [BsonElement("active_data")]
        public string ActiveData { get; set; } = null!;

        [BsonElement("submission_progress")]
        public SubmissionProgressEnum SubmissionProgress { get; set; }
    }
}
