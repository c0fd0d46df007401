/*
 * Generic service layer over a Mongo repository for any document type deriving from
 * BaseMongoModel. Each public method forwards to the matching repository call inside a try/catch
 * that logs the failure with an error-factory code and rethrows the same exception. Read failures
 * are logged as errors and write failures (create, update, delete) as critical. Only Get(string
 * id) reads through the caching service. Delete, Update and UpdateWithReturn remove that same key
 * after writing, so the key format prefix + "_" + id must stay identical across those four
 * methods.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Core.MongoDB.Models;
using Mythic.Repo.Api.Common.Services.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Mythic.Repo.Api.Common.Services
{
    /// <summary>
    /// The BaseMongoModel constraint is what makes model.Id available for cache keys and log
    /// details in the write methods below.
    /// </summary>
    public class BaseService<DocumentModel> : IBaseService<DocumentModel> where DocumentModel : BaseMongoModel
    {
        /// <summary>
        /// Not readonly, but nothing in this class reassigns it after construction.
        /// </summary>
        private IBaseMongoRepository<DocumentModel> _baseRepository;
        /// <summary>
        /// Combined as prefix + "_" + id everywhere it is used; for example prefix "doc" and id
        /// "42" give the key "doc_42".
        /// </summary>
        private string _cacheNameDocumentId;
        private readonly ICachingService _cachingService;
        private readonly ICoreLogger _logger;
        private readonly IErrorFactory _errorFactory;

        /// <summary>
        /// cacheNameDocumentId prefixes the cache key used by Get(string id); subclasses passing an
        /// empty string get keys of the form "_" + id.
        /// </summary>
        public BaseService(IBaseMongoRepository<DocumentModel> baseRepository, ICachingService cachingService , string cacheNameDocumentId, ICoreLogger logger, IErrorFactory errorFactory)
        {
            _baseRepository = baseRepository;
            _cacheNameDocumentId = cacheNameDocumentId;
            _cachingService = cachingService;
            _logger = logger;
            _errorFactory = errorFactory;
        }

        /// <summary>
        /// Counts every document in the collection with no filter.
        /// </summary>
        public async Task<long> Count()
        {
            try
            {
                return await _baseRepository.Count();
            }
            catch (Exception ex) 
            {
                // Logs with the count-specific error code, then the caller still receives the
                // exception; this method adds only the log entry.
                _logger.LogError(_errorFactory.CreateDbFailedCountData(),"Failed to execute counting all data because an exception has occurred.",
                    "Count all data", ex, nameof(Count));
                throw ex;
            }
        }

        /// <summary>
        /// Same as Count() but filtered.
        /// </summary>
        public async Task<long> Count(Expression<Func<DocumentModel, bool>> predicate)
        {
            try
            {
                return await _baseRepository.Count(predicate);
            }
            catch (Exception ex) 
            {
                // The predicate's ToString text is put into the log details, so the logged filter
                // reads like the lambda, e.g. "x => (x.Type == 3)".
                _logger.LogError(_errorFactory.CreateDbFailedCountData(), "Failed to execute counting data filtered with a predicate because an exception has occurred.",
                    $"predicate: {predicate}", ex, nameof(Count));
                throw ex;
            }
        }

        /// <summary>
        /// Returns the repository's success flag unchanged; unlike updates and deletes, creation
        /// removes no cache entry.
        /// </summary>
        public async Task<bool> Create(DocumentModel model)
        {
            try
            {
               return await _baseRepository.Create(model);
            }
            catch (Exception ex) 
            {
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(),"Failed to create data with model ID "+model.Id+" because an exception has occurred.",
                    "id: " + model.Id, ex, nameof(Create));
                throw ex;
            }
        }

        /// <summary>
        /// Forwards the whole batch in one repository call.
        /// </summary>
        public async Task<bool> CreateMany(IEnumerable<DocumentModel> models)
        {
            try
            {
                return await _baseRepository.CreateMany(models);
            }
            catch (Exception ex)
            {
                // Every model's Id is joined with ", " into the details; models with ids "a" and
                // "b" give "ids: a, b".
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(),
                $"Failed to create data with given model IDs because an exception has occurred.", "ids: " + string.Join(", ", models.Select(model => model.Id)),
                   ex, nameof(CreateMany));
                throw ex;
            }
        }

        /// <summary>
        /// Deletes by id and then drops the cached copy that Get(string id) may have stored.
        /// </summary>
        public async Task<bool> Delete(string id)
        {
            try
            {
                var result = await _baseRepository.Delete(id);
                // Runs only after the repository call returns, whether the result is true or
                // false. If the repository throws, the cache entry stays in place. If Remove
                // itself throws, it is logged below as a critical DB failure even though the
                // delete already happened.
                await _cachingService.Remove(_cacheNameDocumentId + "_" + id);
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(),"Failed to delete data with ID "+id+" because an exception has occurred.",
                    "id: " + id, ex, nameof(Delete));
                throw ex;
            }
        }

        /// <summary>
        /// Empties the collection but removes no cache entries, unlike Delete.
        /// </summary>
        public async Task<bool> DeleteAll()
        {
            try
            {
                return await _baseRepository.DeleteAll();
            }
            catch (Exception ex)
            {
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(),"Failed to delete all data in a collection because an exception has occurred.",
                    "All data", ex, nameof(DeleteAll));
                throw ex;
            }
        }

        /// <summary>
        /// Removes every document matching the predicate; no cache keys are removed because the
        /// matching ids are never known here.
        /// </summary>
        public async Task<bool> DeleteMany(Expression<Func<DocumentModel, bool>> predicate)
        {
            try
            {
                return (await _baseRepository.DeleteMany(predicate));
            }
            catch (Exception ex)
            {
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(), "Failed to delete several data with the current parameter because an exception has occurred.", 
                    $"predicate: {predicate}", ex, nameof(DeleteMany));
                throw ex;
            }
        }

        /// <summary>
        /// The only cached read in this class.
        /// </summary>
        public async Task<DocumentModel> Get(string id)
        {
            try
            {
                // Passes the repository's Get as a delegate together with the id and the same key
                // that Delete and Update remove. With prefix "doc", id "42" is read under
                // "doc_42".
                return (await _cachingService.GetDataByIdFromRepository<DocumentModel>(_cacheNameDocumentId + "_" + id, _baseRepository.Get, id, false));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(),"Failed to get data with ID "+id+" because an exception has occurred.",
                    "id: " + id, ex, nameof(Get));

                throw ex;
            }
        }

        /// <summary>
        /// Reads straight from the repository with an exclusion projection; the cache is not
        /// consulted, so each call reaches the database.
        /// </summary>
        public async Task<DocumentModel> Get(string id, Expression<Func<DocumentModel, object>> excludeFields)
        {
            try
            {
                return (await _baseRepository.Get(id, excludeFields));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data with ID " + id + " and given excluded fields because an exception has occurred.",
                    $"id: {id}, excludeFields: {excludeFields}", ex, nameof(Get));

                throw ex;
            }
        }

        /// <summary>
        /// Uncached; returns whichever matching document the repository's Get(predicate) yields.
        /// </summary>
        public async Task<DocumentModel> Get(Expression<Func<DocumentModel, bool>> predicate)
        {
            try
            {
                return (await _baseRepository.Get(predicate));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data with given predicate because an exception has occurred.",
                    $"predicate: {predicate}", ex, nameof(Get));

                throw ex;
            }
        }

        /// <summary>
        /// Combines the filter with an exclusion projection, again without the cache.
        /// </summary>
        public async Task<DocumentModel> Get(Expression<Func<DocumentModel, bool>> predicate, Expression<Func<DocumentModel, object>> excludeFields)
        {
            try
            {
                return (await _baseRepository.Get(predicate,excludeFields));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data with given predicate and excluded fields because an exception has occurred.",
                    $"predicate: {predicate}, excludeFields: {excludeFields}", ex, nameof(Get));

                throw ex;
            }
        }

        /// <summary>
        /// Counterpart of Get(id, excludeFields) using an inclusion projection; also uncached.
        /// </summary>
        public async Task<DocumentModel> GetInclusion(string id, Expression<Func<DocumentModel, object>> includeFields)
        {
            try
            {
                return (await _baseRepository.GetInclusion(id, includeFields));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data with ID "+id+ " and given included fields because an exception has occurred.",
                    $"id: {id}, includeFields: {includeFields}", ex, nameof(GetInclusion));

                throw ex;
            }
        }

        /// <summary>
        /// Filter plus inclusion projection, passed through unchanged to the repository.
        /// </summary>
        public async Task<DocumentModel> GetInclusion(Expression<Func<DocumentModel, bool>> predicate, Expression<Func<DocumentModel, object>> includeFields)
        {
            try
            {
                return (await _baseRepository.GetInclusion(predicate, includeFields));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data with given predicate and given included fields because an exception has occurred.",
                    $"predicate: {predicate}, includeFields: {includeFields}", ex, nameof(GetInclusion));

                throw ex;
            }
        }

        /// <summary>
        /// Returns the repository's sequence as-is, without materialising or null-checking it.
        /// </summary>
        public async Task<IEnumerable<DocumentModel>> GetMany(Expression<Func<DocumentModel, bool>> predicate)
        {
            try
            {
                return (await _baseRepository.GetMany(predicate));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get filtered data list because an exception has occurred.",
                    $"predicate: {predicate}", ex, nameof(GetMany));
                throw ex;
            }
        }

        /// <summary>
        /// Same filter as above with excluded fields removed from each returned document by the
        /// repository.
        /// </summary>
        public async Task<IEnumerable<DocumentModel>> GetMany(Expression<Func<DocumentModel, bool>> predicate,
            Expression<Func<DocumentModel, object>> excludeFields)
        {
            try
            {
                return (await _baseRepository.GetMany(predicate,excludeFields));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get data list filtered by predicate and excluded fields because an exception has occurred.",
                    $"predicate: {predicate}, excludeFields: {excludeFields}", ex, nameof(GetMany));

                throw ex;
            }
        }

        /// <summary>
        /// Random pick across the whole collection.
        /// </summary>
        public async Task<DocumentModel> GetSingleRandom()
        {
            try
            {
                return (await _baseRepository.GetSingleRandom());
            }
            catch (Exception ex)
            {
                // There are no arguments, so the method name itself is used as the log details.
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get random data because an exception has occurred.",
                    nameof(GetSingleRandom), ex, nameof(GetSingleRandom));
                throw ex;
            }
        }

        /// <summary>
        /// Random pick restricted to documents matching the predicate.
        /// </summary>
        public async Task<DocumentModel> GetSingleRandom(Expression<Func<DocumentModel, bool>> predicate)
        {
            try
            {
                return (await _baseRepository.GetSingleRandom(predicate));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(),"Failed to get data with given predicate because an exception has occurred.",
                  $"predicate: {predicate}", ex, nameof(GetSingleRandom));
                throw ex;
            }
        }

        /// <summary>
        /// All paging arguments are passed through unchecked; how currentId, currentPage and
        /// targetPage combine into a page is decided by the repository.
        /// </summary>
        public async Task<IEnumerable<DocumentModel>> GetWithPagination(string currentId, int pageSize, int currentPage, int targetPage, bool isAscending)
        {
            try
            {
                return (await _baseRepository.GetWithPagination(currentId, pageSize, currentPage, targetPage,isAscending));
            }
            catch (Exception ex)
            {
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get paginated data because an exception has occurred.",
                    $"currentId: {currentId}, pageSize: {pageSize}, currentPage: {currentPage}, targetPage: {targetPage}, isAscending: {isAscending}", ex, nameof(GetWithPagination));
                throw ex;
            }
        }

        /// <summary>
        /// Same as the overload above with an added filter.
        /// </summary>
        public async Task<IEnumerable<DocumentModel>> GetWithPagination(string currentId, int pageSize, int currentPage, int targetPage, Expression<Func<DocumentModel, bool>> predicate, bool isAscending)
        {
            try
            {
                return (await _baseRepository.GetWithPagination(currentId, pageSize, currentPage, targetPage, predicate, isAscending));
            }
            catch (Exception ex)
            {
                // The details list the paging arguments only; the predicate is not included.
                _logger.LogError(_errorFactory.CreateDbFailedToGetData(), "Failed to get paginated data because an exception has occurred.",
                    $"currentId: {currentId}, pageSize: {pageSize}, currentPage: {currentPage}, targetPage: {targetPage}, isAscending: {isAscending}", ex, nameof(GetWithPagination));
                throw ex;
            }
        }

        /// <summary>
        /// Writes first and then invalidates the cached copy, so a copy cached by an earlier
        /// Get(string id) is dropped.
        /// </summary>
        public async Task<bool> Update(DocumentModel model)
        {
            try
            {
                var result = await _baseRepository.Update(model);
                // Runs even when the repository reports false. The key uses model.Id, so a model
                // with a changed or missing Id invalidates a different key.
                await _cachingService.Remove(_cacheNameDocumentId + "_" + model.Id);
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(), "Failed to update the data with ID "+model.Id+" because an exception has occurred",
                   "id: "+model.Id, ex, nameof(Update));
                throw ex;
            }
        }

        /// <summary>
        /// Returns whatever document the repository hands back. The cache key removed comes from
        /// the model passed in, not from the returned document.
        /// </summary>
        public async Task<DocumentModel> UpdateWithReturn(DocumentModel model)
        {
            try
            {
                var result = await _baseRepository.UpdateWithReturn(model);
                await _cachingService.Remove(_cacheNameDocumentId + "_" + model.Id);
                return result;
            }
            catch (Exception ex)
            {
               _logger.LogCritical(_errorFactory.CreateDbExecutionFailed(), 
                    "Failed to update the data with ID "+model.Id+" because an exception has occurred",
                   "id: "+model.Id, ex, nameof(UpdateWithReturn));
                throw ex;
            }
        }
    }
}
