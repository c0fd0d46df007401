namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Status of the Article
    /// </summary>
    public enum ArticleStatusEnum
    {
        /// <summary>
        /// Values run from 1 to 6; the default of 0 names no status.
        /// </summary>
        Draft = 1,
        Unpublished = 2,
        Published = 3,
        Lock = 4,
        Ban = 5,
        Deprecated = 6
    }
}
