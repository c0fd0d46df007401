/*
 * Six scale grades numbered 1 to 6; default zero is unnamed.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum ComprehensionScaleEnum
    {
        Alpha = 1,
        Beta = 2,
        Gamma = 3,
        Delta = 4,
        Epsilon = 5,
        Zeta = 6
    }
}
