/*
 * Two dryness kinds numbered 1 and 2; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Models.MythicRecord
{
    public enum DrynessEnum
    {
        WetSlimeLike = 1,
        DryCraggy = 2
    }
}
