/*
 * Four intent classes numbered 1 to 4; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum IntentClassificationEnum
    {
        Benevolent = 1,
        Ambivalent = 2,
        Malevolent = 3,
        Unknown = 4
    }
}
