/*
 * Read-only CCQ lookups: by question ID through the caching service under "cacheCcqId_" +
 * questionId keys, or as a random pick filtered for first questions or for bouncers within a
 * progress window. Each method returns null with a warning when nothing matches. Exceptions
 * propagate to the caller unlogged.
 */
using System;
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Repo.Api.Common.Utils;

using System.Threading.Tasks;

namespace Mythic.Repo.Api.Common.Services
{
    public sealed class CcqService : ICcqService
    {
        private readonly ICcqRepository _ccqRepository;
        private readonly ICachingService _cachingService;
        private readonly ICoreLogger _logger;
        private readonly string _cacheNameCcqId = "cacheCcqId";

        public CcqService(ICcqRepository ccqRepository, ICachingService cachingService, ICoreLogger logger)
        {
            _ccqRepository = ccqRepository;
            _cachingService = cachingService;
            _logger = logger;
        }

        public async Task<CcqModel> Get(string questionId)
        {
            CcqModel result = await _cachingService.GetDataByIdFromRepository<CcqModel>(_cacheNameCcqId + "_" + questionId,
                 _ccqRepository.Get, questionId, false);
            if (result == null)
            {
                // The warning message is empty; only the details carry the question ID.
                _logger.LogWarning(CommonErrorUtil.CcqNotExist, "", "questionId: " + questionId, nameof(Get));
            }
            return result;

        }

        public async Task<CcqModel> GetRandomForFirstQuestion()
        {
            // IsHalfQuestion is also compared against null, so records with no value count as
            // non-half questions alongside those set to false. Bouncers are always excluded.
            CcqModel result = await _ccqRepository.GetSingleRandom(model => model.IsBouncer == false && (model.IsHalfQuestion == false || model.IsHalfQuestion == null));

            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.CcqNotExist, "", "", nameof(GetRandomForFirstQuestion));
            }
            return result;
        }

        public async Task<CcqModel> GetRandomBouncer(int minProgress, int maxProgress)
        {
            // Keeps only bouncers whose whole progress range lies inside the requested one. With
            // minProgress 20 and maxProgress 60, a bouncer with range 30–50 qualifies, but 10–50
            // or 30–70 does not.
            CcqModel result = await _ccqRepository.GetSingleRandom(model => model.IsBouncer.Equals(true)
            && minProgress <= model.BouncerMinProgress && model.BouncerMaxProgress <= maxProgress);

            // Null here can also mean the requested window is narrower than every bouncer's range,
            // e.g. minProgress greater than maxProgress.
            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.CcqNotExist, "", $"minProgress: {minProgress}, maxProgress: {maxProgress}", nameof(GetRandomBouncer));
            }
            return result;
        }
    }
}
