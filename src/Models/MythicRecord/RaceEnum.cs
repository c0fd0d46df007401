/*
 * Two race kinds numbered 1 and 2; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Models.MythicRecord
{
    public enum RaceEnum
    {
        EarthlyInfernal = 1,
        Celestial = 2
    }
}
