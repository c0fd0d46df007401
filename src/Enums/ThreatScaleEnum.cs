/*
 * Seven threat grades numbered 1 to 7; default zero names none of them.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ThreatScaleEnum
    {
        Safe = 1,
        Neutralized = 2,
        Threat = 3,
        Hazardous = 4,
        Destructive = 5,
        Cataclysmic = 6,
        WorldEnder = 7
    }
}
