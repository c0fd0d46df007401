/*
 * NoVote is zero and thus the default; UpVote is 1, DownVote 2.
 */
namespace Mythic.Repo.Api.Common.Enums
{
    public enum VoteTypeEnum
    {
        NoVote = 0,
        UpVote,
        DownVote
    }
}
