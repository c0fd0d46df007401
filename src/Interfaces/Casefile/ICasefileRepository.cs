/*
 * Declares the repository contract for CasefileModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.Casefile;

namespace Mythic.Repo.Api.Common.Interfaces.Casefile
{
    public interface ICasefileRepository : IBaseMongoRepository<CasefileModel>
    {
    }
}
