/*
 * Read-only access to CAB records. Lookups by question ID go through the caching service under
 * "cacheCabId_" + questionId keys, while lookups by type query the repository directly. A missing
 * record is logged as a warning and returned as null. Repository or cache exceptions are logged as
 * errors and rethrown.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Repo.Api.Common.Utils;
using System;
using System.Threading.Tasks;

namespace Mythic.Repo.Api.Common.Services
{
    public sealed class CabService : ICabService
    {
        private readonly ICabRepository _cabRepository;
        private readonly ICachingService _cachingService;
        private readonly ICoreLogger _logger;
        private readonly string _cacheNameCabId = "cacheCabId";
        private readonly string _cacheNameCabType = "cacheCabType";

        public CabService(ICabRepository cabRepository, ICachingService cachingService, ICoreLogger logger)
        {
            _cabRepository = cabRepository;
            _cachingService = cachingService;
            _logger = logger;
        }

        public async Task<CabModel?> Get(string questionId)
        {
            try
            {
                // For example, questionId "q7" is read under the key "cacheCabId_q7".
                CabModel? result = await _cachingService.GetDataByIdFromRepository<CabModel>(_cacheNameCabId + "_" + questionId, _cabRepository.Get, questionId, false);
                // A miss is not an error: it is logged as a warning and null is still returned.
                if (result == null)
                {
                    _logger.LogWarning(CommonErrorUtil.CabNotExist, "CAB with question ID " + questionId + " does not exist in CAB repository.", 
                        "questionId: " + questionId, nameof(Get));
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogError(CommonErrorUtil.DbException, "Failed to get CAB with question ID " + questionId + " because an exception has occurred.",
                    "questionId: "+questionId, ex, nameof(Get));
                throw ex;
            }
        }

        public async Task<CabModel?> GetByType(int type)
        {
            try
            {
                // Uncached. If several CABs share a type, which one is returned depends on the
                // repository's Get(predicate).
                CabModel? result = await _cabRepository.Get(x => x.Type == type);
                if (result == null)
                {
                    _logger.LogWarning(CommonErrorUtil.CabNotExist, $"CAB with type {type} does not exist in CAB repository.", $"type: {type}",
                        nameof(GetByType));
                }
                return result;
            }
            catch (Exception ex)
            {
                // Logged as a DB exception and rethrown, unlike the null case above.
                _logger.LogError(CommonErrorUtil.DbException, $"Failed to get CAB with type {type} because an exception has occurred.", $"type: {type}"
                   , ex, nameof(GetByType));
                throw ex;
            }
        }
    }
}
