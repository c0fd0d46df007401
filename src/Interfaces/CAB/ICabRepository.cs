/*
 * Declares the repository contract for CabModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.CABModel;

namespace Mythic.Repo.Api.Common.Interfaces.CAB
{
    public interface ICabRepository : IBaseMongoRepository<CabModel>
    {
    }
}
