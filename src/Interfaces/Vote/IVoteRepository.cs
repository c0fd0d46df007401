/*
 * Declares the repository contract for VoteModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.VoteModel;

namespace Mythic.Repo.Api.Common.Interfaces.Vote
{
    public interface IVoteRepository : IBaseMongoRepository<VoteModel>
    {
    }
}
