namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Life-Cycle classification of the Mythic
    /// </summary>
    public enum SecondaryClassificationEnum
    {
        /// <summary>
        /// Numbered 1 to 4; the default 0 is not a classification.
        /// </summary>
        Ourania = 1,
        Chthonia = 2,
        Andronia = 3,
        Primordia = 4
    }
}
