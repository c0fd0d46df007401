/*
 * Describes an attached file by its original and stored names, a URL and a MIME type. The Link
 * property is stored under the element name url.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace Mythic.Repo.Api.Common.Models.MythicCasefile {
    public class DocumentLink {

        [BsonElement("file_name_original")]
        public string FileNameOriginal { get; set; }

        [BsonElement("file_name_cloud")]
        public string FileNameCloud { get; set; }

        [BsonElement("url")]
        public string Link { get; set; }

        [BsonElement("mime_type")]
        public string MimeType { get; set; } = null!;
    }
}
