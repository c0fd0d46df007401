namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Classification of the Article
    /// </summary>
    public enum ArticleClassificationEnum
    {
        /// <summary>
        /// Numbering starts at 1, so an unset value of 0 matches no classification.
        /// </summary>
        MythicContituent = 1,
        UnidentifiedMythic = 2,
        MythicCasefile = 3,
        UnidentifiedMythicCasefile = 4,
        StarterMythicCasefile = 5
    }
}
