/*
 * Two form kinds numbered 1 and 2; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Models.MythicRecord
{
    public enum FormEnum
    {
        Grotesque = 1,
        Shapely = 2
    }
}
