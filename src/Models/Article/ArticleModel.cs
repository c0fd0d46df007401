/*
 * Maps an article document in MongoDB by extending BaseMongoModel with a title, code data,
 * classification and scale numbers, content, links, lead names and dates. Each property's
 * BsonElement attribute fixes the field name it is stored under.
 */
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using System.Collections.Generic;
using System;

namespace Mythic.Repo.Api.Common.Models.Article
{
    public sealed class ArticleModel : BaseMongoModel
    {
        /// <summary>
        /// Type, Folder, Status and the classification and scale fields are plain ints here, while
        /// BaseArticleModel types Folder as FolderTypeEnum.
        /// </summary>
        [BsonElement("type")]
        public int Type { get; set; }
        [BsonElement("title")]
        public string Title { get; set; }
        /// <summary>
        /// CodeCount is a long, which is wider than the int fields around it.
        /// </summary>
        [BsonElement("code_count")]
        public long CodeCount { get; set; }
        [BsonElement("code")]
        public string Code { get; set; }
        /// <summary>
        /// Password has no BsonElement attribute, so it is stored under a name taken from the
        /// property rather than a snake_case element name.
        /// </summary>
        public string Password { get; set; }
        [BsonElement("folder")]
        public int Folder { get; set; }
        [BsonElement("article_classification")]
        public int ArticleClassification { get; set; }
        [BsonElement("status")]
        public int Status { get; set; }
        [BsonElement("featured_flag")]
        public bool FeaturedFlag { get; set; }

        [BsonElement("origin_classification")]
        public int OriginClassification { get; set; }

        [BsonElement("secondary_classification")]
        public int SecondaryClassification { get; set; }

        [BsonElement("mythic_type")]
        public int MythicType { get; set; }


        [BsonElement("threat_scale")]
        public int ThreatScale { get; set; }

        [BsonElement("comprehension_scale")]
        public int ComprehensionScale { get; set; }

        [BsonElement("intent_classification")]
        public int IntentClassification { get; set; }

        [BsonElement("content")]
        public ArticleContent Content { get; set; }


        [BsonElement("document_links")]
        public List<string> DocumentLinks { get; set; }

        /// <summary>
        /// Stored documents must use the element name ecounter_date exactly as written for their
        /// value to bind to this property.
        /// </summary>
        [BsonElement("ecounter_date")]
        public string EcounterDate { get; set; }

        [BsonElement("investigative_lead")]
        public string InvestigativeLead { get; set; }

        [BsonElement("repository_lead")]
        public string RepositoryLead { get; set; }

        /// <summary>
        /// Unlike the other dates, which are strings, this is a DateTime, and it holds
        /// DateTime.MinValue when no value is set.
        /// </summary>
        [BsonElement("repository_submission_date")]
        public DateTime RepositorySubmissionDate { get; set; }

    }
}
