namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// Used to categorize the folder of an article
    /// </summary>
    public enum FolderTypeEnum
    {
        /// <summary>
        /// Folders are numbered 1 to 6; the default 0 is no folder.
        /// </summary>
        News = 1,
        Mythic = 2,
        Protocols = 3,
        Casefiles = 4,
        Operations = 5,
        StarterCaseFile = 6
    }
}
