/*
 * Declares the repository contract for CcqModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.CCQ;

namespace Mythic.Repo.Api.Common.Interfaces.CCQ
{
    public interface ICcqRepository : IBaseMongoRepository<CcqModel>
    {
    }
}
