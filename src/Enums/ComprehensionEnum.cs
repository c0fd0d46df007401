/*
 * Five comprehension levels numbered 1 to 5; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ComprehensionEnum
    {
        FullyDomesticated = 1,
        PartiallyDomesticated = 2,
        Wild = 3,
        Erratic = 4,
        ImpossibleToUnderstand = 5
    }
}
