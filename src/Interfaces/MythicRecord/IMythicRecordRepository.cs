/*
 * Declares the repository contract for MythicRecordModel documents by inheriting
 * IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.MythicRecord;

namespace Mythic.Repo.Api.Common.Interfaces.MythicRecord
{
    public interface IMythicRecordRepository : IBaseMongoRepository<MythicRecordModel>
    {
    }
}
