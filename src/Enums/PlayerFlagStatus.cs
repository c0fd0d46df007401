namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Status of the player's evaluation notes
    /// </summary>
    public enum PlayerFlagStatus
    {
        /// <summary>
        /// Values 1 to 4; an unset 0 matches no flag status.
        /// </summary>
        Flagged = 1,
        Average = 2,
        Exceptional = 3,
        WithNotes = 4
    }
}
