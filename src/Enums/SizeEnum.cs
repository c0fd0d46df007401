/*
 * Five sizes numbered 1 to 5, smallest first; zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum SizeEnum
    {
        Microscopic = 1,
        Small = 2,
        Medium = 3,
        Big = 4,
        Colossal = 5
    }
}
