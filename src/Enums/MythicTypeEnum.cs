namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Type or classification of the Mythic
    /// </summary>
    public enum MythicTypeEnum
    {
        /// <summary>
        /// Starts at 1, so default(MythicTypeEnum) matches neither member.
        /// </summary>
        SentientCreature = 1,
        Object = 2
    }
}
