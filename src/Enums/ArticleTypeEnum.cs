/*
 * Two article kinds numbered from 1, so default zero matches neither.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ArticleTypeEnum
    {
        MythicRecord = 1,
        MythicCasefile = 2,        
    }
}
