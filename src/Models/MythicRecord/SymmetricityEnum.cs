/*
 * Two symmetry kinds numbered 1 and 2; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Models.MythicRecord
{
    public enum SymmetricityEnum
    {
        Asymmetric = 1,
        Symmetric = 2
    }
}
