/*
 * Wraps the base entry repository with logging and, for single-id reads, the caching service.
 * Get(id) reads through the cache under the base entry prefix plus the id. Predicate, list and
 * write calls go straight to the repository. Update and Delete clear that id's cache key once the
 * repository call returns; Create leaves the cache alone. Null reads are logged as warnings and
 * returned, false write results are logged as critical and returned, and every exception is logged
 * and rethrown.
 */
using System.Linq.Expressions;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Utils;

namespace Mythic.Repo.Api.Common.Services;

/// <summary>
/// Service for base entries, built on the same pattern as the article service. Reads by id use the
/// cache under the base entry id prefix.
/// </summary>
public sealed class BaseMythicService : BaseService<BaseMythicModel>, IBaseMythicService
{
    private readonly IBaseMythicRepository _baseMythicRepository;
    private readonly ICachingService _cachingService;
    private readonly ICoreLogger _logger;
    
    /// <summary>
    /// Keyed like ArticleService's id cache, under a prefix of its own, for example
    /// "cacheBaseMythicId_42".
    /// </summary>
    private readonly string _cacheNameBaseMythicId = "cacheBaseMythicId";

    public BaseMythicService(
        IBaseMythicRepository baseMythicRepository,
        ICachingService cachingService, 
        ICoreLogger logger, 
        IErrorFactory errorFactory)
        : base(
            baseMythicRepository,
            cachingService,
            "cacheBaseMythicId",
            logger,
            errorFactory)
    {
        _baseMythicRepository = baseMythicRepository;
        _cachingService = cachingService;
        _logger = logger;
    }

    /// <summary>
    /// Builds the key from the id, for example "cacheBaseMythicId_42", and lets the caching service
    /// call the repository's Get with the id to load the entry.
    /// </summary>
    public async Task<BaseMythicModel?> Get(string id)
    {
        try
        {
            var result = await _cachingService.GetDataByIdFromRepository(
                _cacheNameBaseMythicId + "_" + id,
                _baseMythicRepository.Get, 
                id);
            // A missing entry comes back as null after a warning; nothing is thrown.
            if (result == null) 
                _logger.LogWarning(CommonErrorUtil.BaseArticleNotExist, 
                    "Base article with id " + id  + " does not exists in base mythic repository.",
                    "id: "+id,
                    "Get");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(CommonErrorUtil.DbException,
                "Failed to get base article with id " + id + " because an exception has occurred.",
                CommonErrorUtil.DbException.code, 
                e,
                "Get");
            throw e;
        }
    }

    /// <summary>
    /// Looks up one entry by expression directly in the repository, bypassing the cache.
    /// </summary>
    public async Task<BaseMythicModel?> Get(Expression<Func<BaseMythicModel, bool>> predicate)
    {
        try
        {
            var result = await _baseMythicRepository.Get(predicate);
            if (result == null) 
                _logger.LogWarning(CommonErrorUtil.BaseArticleNotExist, 
                    $"Base Article with given " +
                    $"predicate does not exist in base mythic repository.",
                    $"predicate:{predicate}",
                    "Get");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(CommonErrorUtil.DbException,
                $"Failed to get base article with given predicate because an exception has occurred.",
                $"predicate:{predicate}",
                e,
                "Get");
            throw e;
        }
    }

    /// <summary>
    /// Reads the whole collection: the Id != null predicate matches every entry with an id.
    /// </summary>
    public async Task<IEnumerable<BaseMythicModel>?> GetAll()
    {
        try
        {
            var result = await _baseMythicRepository.GetMany(x => x.Id != null);
            // Only null counts as missing here; an empty sequence is returned with no warning.
            if (result == null) 
                _logger.LogWarning(CommonErrorUtil.BaseArticleListNotExist, 
                "Base Article list does not exist in base mythic repository",
                "", 
                methodName: "GetAll");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(CommonErrorUtil.DbException,
                "Failed to get all base article list because an exception has occurred.", 
                "",
                e, 
                methodName: "GetAll");
            throw e;
        }
    }
    
    /// <summary>
    /// Writes the entry through the repository, then drops its cached copy so later id reads no
    /// longer find the old one under that key.
    /// </summary>
    public async Task<bool> Update(BaseMythicModel articleModel)
    {
        try
        {
            var result = await _baseMythicRepository.Update(articleModel);
            // Runs whether or not the update reported success; if Update throws, this line is
            // skipped and the cache keeps its entry.
            await _cachingService.Remove(_cacheNameBaseMythicId + "_" + articleModel.Id);
            if (!result) 
                _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                "Base Article cannot be updated because its result is false.",
                "id: " + articleModel.Id, 
                methodName: "Update");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
            "Failed to update base article because an exception has occurred.", 
            "id: " + articleModel.Id,
                e, 
                methodName: "Update");
            throw e;
        }
    }

    /// <summary>
    /// Returns the same object it was given; the cache is not updated here.
    /// </summary>
    public async Task<BaseMythicModel> Create(BaseMythicModel articleModel)
    {
        try
        {
            await _baseMythicRepository.Create(articleModel);
            return articleModel;
        }
        catch (Exception e)
        {
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                "Failed to create base article because an exception has occurred.", 
                "id: " + articleModel.Id,
                e, 
                methodName: "Create");
            throw e;
        }
    }

    /// <summary>
    /// Deletes by id and then clears that id's cache key.
    /// </summary>
    public async Task<bool> Delete(string id)
    {
        try
        {
            var result = await _baseMythicRepository.Delete(id);
            // Cleared even when the delete reported false, so a failed delete still costs the next
            // Get(id) a cache miss.
            await _cachingService.Remove(_cacheNameBaseMythicId + "_" + id);
            if (!result) 
                _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                    "Base Article with id " + id + " cannot be deleted because its result is false.", "id:" + id, 
                methodName: "Delete");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                "Failed to delete base article with id " + id + " because an exception has occurred.", 
                "id: " + id, 
                e,
                methodName: "Delete");
            throw e;
        }
    }

    /// <summary>
    /// Returns every entry matching the expression, straight from the repository with no caching.
    /// </summary>
    public async Task<IEnumerable<BaseMythicModel>?> GetManyByPredicate(Expression<Func<BaseMythicModel, bool>> predicate)
    {
        try
        {
            var result = await _baseMythicRepository.GetMany(predicate);
            if (result == null) 
                _logger.LogWarning(CommonErrorUtil.BaseArticleListNotExist, 
                "Base Article list by given predicate does not exist in base mythic repository", 
                $"predicate:{predicate}",
                methodName: "GetManyByPredicate");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(CommonErrorUtil.DbExecutionFailed,
            "Failed to get base article list with given predicate because an exception has occurred.", 
                $"predicate: {predicate}",
                e,
                methodName: "GetManyByPredicate");
            throw e;
        }
    }
}
