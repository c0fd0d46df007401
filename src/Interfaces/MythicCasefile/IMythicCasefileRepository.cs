/*
 * Declares the repository contract for MythicCasefileModel documents by inheriting
 * IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.MythicCasefile;

namespace Mythic.Repo.Api.Common.Interfaces.MythicCasefile
{
    public interface IMythicCasefileRepository : IBaseMongoRepository<MythicCasefileModel>
    {
    }
}
