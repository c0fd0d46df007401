/*
 * Stores a casefile with its title, record reference, thumbnail, essay, lead names and dates.
 * Attached documents are kept as a list of DocumentLink entries.
 */
using System.Collections.Generic;
using Mythic.Core.MongoDB.Models;
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.MythicCasefile {
    public sealed class MythicCasefileModel : BaseMongoModel {

        [BsonElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// RecordId is a plain string with no ObjectId representation, so any string value is
        /// stored as given.
        /// </summary>
        [BsonElement("record_id")]
        public string RecordId { get; set; }

        [BsonElement("thumbnail")]
        public string Thumbnail { get; set; } = null!;

        [BsonElement("essay")]
        public string Essay { get; set; }

        [BsonElement("investigative_lead")]
        public string InvestigativeLead { get; set; }

        [BsonElement("repository_lead")]
        public string RepositoryLead { get; set; }

        /// <summary>
        /// EncounterDate and RepoSubmissionDate are strings, so no date format is enforced when
        /// they are stored.
        /// </summary>
        [BsonElement("encounter_date")]
        public string EncounterDate { get; set; }

        [BsonElement("repo_submission_date")]
        public string RepoSubmissionDate { get; set; }

        [BsonElement("document_links")]
        public List<DocumentLink> DocumentLinks { get; set; }

    }

}
