namespace Mythic.Repo.Api.Common.Enums
{
    /// <summary>
    /// The Archetype of the Article
    /// </summary>
    public enum Archetype
    {
        /// <summary>
        /// No explicit values: Allegiant is 0 and therefore the default, then Mastermind 1,
        /// Champion 2.
        /// </summary>
        Allegiant,
        Mastermind,
        Champion
    }
}
