/*
 * Three intentions numbered 1 to 3; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum IntentionEnum
    {
        Docile = 1,
        Instinctual = 2,
        Malicious = 3
    }
}
