/*
 * Draft is zero, so it is the default; later stages count 1 to 3.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum SubmissionProgressEnum
    {
        Draft = 0,
        Unconfirmed,
        Confirmed,
        Submitted
    }
}
