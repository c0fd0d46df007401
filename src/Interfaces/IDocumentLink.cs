namespace Mythic.Repo.Api.Common.Interfaces
{
    /// <summary>
    /// Common shape for a stored file: its link, MIME type and the file name it had when provided.
    /// </summary>
    public interface IDocumentLink
    {
        /// <summary>
        /// Link of the file stored on cloud
        /// </summary>
        string Link { get; set; }

        /// <summary>
        /// The MIME type of the item
        /// </summary>
        string MimeType { get; set; }

        /// <summary>
        /// The original file name of the file provided
        /// </summary>
        string FileName { get; set; }
    }
}
