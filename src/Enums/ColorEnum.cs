/*
 * Two color groups numbered from 1; default zero names neither.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ColorEnum
    {
        WarmColors = 1,
        CoolColors = 2
    }
}
