/*
 * Declares the repository contract for BaseMythicModel entries by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.BaseMythic;

namespace Mythic.Repo.Api.Common.Interfaces.BaseMythic
{
    public interface IBaseMythicRepository : IBaseMongoRepository<BaseMythicModel>
    {
    }
}
