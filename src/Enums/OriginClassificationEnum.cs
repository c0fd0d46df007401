namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Life-Cycle classification of the Mythic for the Casefile
    /// </summary>
    public enum OriginClassificationEnum
    {
        /// <summary>
        /// Two values from 1; the default 0 names no origin.
        /// </summary>
        Ouranic = 1,
        Chthonic = 2,
    }
}
