/*
 * Four threat levels numbered 1 to 4; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ThreatEnum
    {
        Harmless = 1,
        RelativelySafe = 2,
        Dangerous = 3,
        Hazardous = 4
    }
}
