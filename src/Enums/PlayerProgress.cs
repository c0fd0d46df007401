namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Progress the player has achieved, or the Status they are currently in
    /// </summary>
    public enum PlayerProgress
    {
        /// <summary>
        /// Registered is 0 and so the default; each later stage adds one.
        /// </summary>
        Registered = 0,
        CcqCompleted = 1,
        CasefileCompleted = 2,
        CabCompleted = 3,
        Constituent = 4
    }
}
