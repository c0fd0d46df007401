/*
 * Casefile service built on BaseService with an empty cache prefix. It adds reads and writes that
 * log a warning instead of throwing when nothing is found or a write reports false. Its own Get,
 * Create and Update call the casefile repository directly, so they neither read nor remove cache
 * entries; inherited members such as Delete still use "_" + id keys. These methods hide rather
 * than override the base ones, so calls through a BaseService<MythicCasefileModel> reference reach
 * the base versions.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Interfaces.MythicCasefile;
using Mythic.Repo.Api.Common.Models.MythicCasefile;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Repo.Api.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Mythic.Repo.Api.Common.Services
{
    public sealed class CasefileService : BaseService<MythicCasefileModel>, ICasefileService
    {
        private readonly IMythicCasefileRepository _mythicCasefileRepository;
        private readonly ICachingService _cachingService;
        private readonly ICoreLogger _logger;

        public CasefileService(IMythicCasefileRepository mythicCasefileRepository, ICachingService cachingService, ICoreLogger logger, IErrorFactory errorFactory) : base(mythicCasefileRepository, cachingService, "", logger, errorFactory)
        {
            _mythicCasefileRepository = mythicCasefileRepository;
            _cachingService = cachingService;
            _logger = logger;
        }

        public async Task<IEnumerable<MythicCasefileModel>> GetAll()
        {
            try
            {
                // x.Id != null matches every document that has an Id, so this returns the whole
                // collection.
                IEnumerable<MythicCasefileModel> result = await _mythicCasefileRepository.GetMany(x => x.Id != null);
                // Warns only when the repository returns null; an empty sequence passes through
                // without a warning.
                if (result == null)
                {
                    _logger.LogWarning(CommonErrorUtil.CasefileListNotExist, "Casefile list does not exists in casefile repository.", 
                        $"Casefile GetAll", nameof(GetAll));
                }
                return result;
            }
            catch (Exception ex)
            {
                // Rethrows without logging, unlike the BaseService methods.
                throw ex;
            }
        }

        /// <summary>
        /// No try/catch, so repository exceptions reach the caller unlogged.
        /// </summary>
        public async Task<IEnumerable<MythicCasefileModel>?> GetManyByPredicate(Expression<Func<MythicCasefileModel, bool>> predicate)
        {
            IEnumerable<MythicCasefileModel> result = await _mythicCasefileRepository.GetMany(predicate);

            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.CasefileListNotExist, 
                     "Casefile list that satisfies the predicate does not exists in casefile repository.", $"predicate: {predicate}", nameof(GetManyByPredicate));
            }
            
            return result;
        }

        public async Task<MythicCasefileModel> Get(string id)
        {
            // Reads the repository directly, skipping the cache that BaseService.Get(string id)
            // uses.
            MythicCasefileModel result = await _mythicCasefileRepository.Get(id);
            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.CasefileNotExist, "Casefile with ID " + id + " the predicate does not exists in casefile repository.", 
                    "id: " + id, nameof(Get));
            }

            return result;
        }

        public async Task<MythicCasefileModel> Get(Expression<Func<MythicCasefileModel, bool>> predicate)
        {
            // Returns whichever matching casefile the repository's Get(predicate) yields, or null
            // with a warning.
            MythicCasefileModel result = await _mythicCasefileRepository.Get(predicate);
            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.CasefileNotExist, 
                    "Casefile that satisfies the predicate does not exists in casefile repository.", $"predicate: {predicate}", nameof(Get));
            }
            return result;
        }

        /// <summary>
        /// Returns the same instance passed in when the repository reports success. Returns null
        /// with a warning when it reports false. Exceptions are not caught.
        /// </summary>
        public async Task<MythicCasefileModel?> Create(MythicCasefileModel mythicCasefileModel)
        {
            bool result = await _mythicCasefileRepository.Create(mythicCasefileModel);
            if (result) return mythicCasefileModel;

            _logger.LogWarning(CommonErrorUtil.DbExecutionFailed, "Cannot create casefile because result returns false.", "Id: " + mythicCasefileModel.Id, nameof(Create));

            return null;
        }

        public async Task<bool> Update(MythicCasefileModel mythicCasefileModel)
        {
            // Unlike BaseService.Update, no cache entry is removed after the write.
            bool result = await _mythicCasefileRepository.Update(mythicCasefileModel);
            if (!result) _logger.LogWarning(CommonErrorUtil.DbExecutionFailed, "Cannot update casefile because result returns false.", "Id: " + mythicCasefileModel.Id, nameof(Update));

            return result;
        }
    }
}
