/*
 * Stores a record with its title, thumbnail, essay, enum-typed classifications and traits,
 * casefile references, documents and a characteristic object. Each property's BsonElement
 * attribute fixes its stored field name.
 */
using System.Collections.Generic;
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using Mythic.Repo.Api.Common.Models.MythicCasefile;
using Mythic.Repo.Api.Common.Enums;

namespace Mythic.Repo.Api.Common.Models.MythicRecord {
    public sealed class MythicRecordModel : BaseMongoModel {

        [BsonElement("title")]
        public string Title { get; set;}

        [BsonElement("thumbnail")]
        public string Thumbnail { get; set;}

        [BsonElement("thumbnail_name")]
        public string ThumbnailName { get; set;}

        [BsonElement("essay")]
        public string Essay { get; set;}

        /// <summary>
        /// These classification and scale fields are enums here, where ArticleModel keeps fields of
        /// the same names as ints.
        /// </summary>
        [BsonElement("origin_classification")]
        public OriginClassificationEnum OriginClassification { get; set; }

        [BsonElement("threat_scale")]
        public ThreatScaleEnum ThreatScale { get; set; }

        [BsonElement("intent_classification")]
        public IntentClassificationEnum IntentClassification { get; set; }

        [BsonElement("intention")]
        public IntentionEnum Intention { get; set; }

        [BsonElement("comprehension_scale")]
        public ComprehensionScaleEnum ComprehensionScale { get; set; }

        /// <summary>
        /// CaseFileIDs is a string array whose elements are stored as ObjectIds under the single
        /// element name casefile_id, so each entry must be a valid ObjectId string.
        /// </summary>
        [BsonElement("casefile_id")]
        [BsonRepresentation(BsonType.ObjectId)]
        public string[] CaseFileIDs { get; set; }

        [BsonElement("document_links")]
        public List<DocumentLink> DocumentLinks { get; set; }

        [BsonElement("size")]
        public SizeEnum Size { get; set; }

        [BsonElement("color")]
        public ColorEnum Color { get; set; }

        [BsonElement("comprehension")]
        public ComprehensionEnum Comprehension { get; set; }

        [BsonElement("threat")]
        public ThreatEnum Threat { get; set; }

        /// <summary>
        /// RepoSubmissionDate is a string, matching how MythicCasefileModel stores
        /// repo_submission_date.
        /// </summary>
        [BsonElement("repo_submission_date")]
        public string RepoSubmissionDate { get; set; }

        [BsonElement("characteristic")]
        public MythicCharacteristic Characteristic { get; set; }
    }
}
