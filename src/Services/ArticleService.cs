/*
 * Serves article reads and writes over an article repository, adding logging around each call.
 * Single-id lookups go through the caching service under a key made of the id prefix and the id.
 * List queries and predicate lookups go straight to the repository. Update clears the cached entry
 * for the changed id. Every method logs a warning when a read returns null and still returns it,
 * and logs then rethrows any exception with a bare throw, which keeps the original stack trace.
 */
using System.Linq.Expressions;
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Interfaces.Article;
using Mythic.Repo.Api.Common.Models.Article;
using Mythic.Repo.Api.Common.Services.Utils;
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Utils;

namespace Mythic.Repo.Api.Common.Services;

public sealed class ArticleService : BaseService<ArticleModel>, IArticleService
{
    private readonly IArticleRepository _articleRepository;
    private readonly ICachingService _cachingService;
    private readonly ICoreLogger _logger;
    
    // Cached names
    private readonly string _cacheNameArticleAll = "cacheArticleAll";
    /// <summary>
    /// Prefix for single-article cache keys, joined to the id with an underscore, so id "42" is
    /// cached under "cacheArticleId_42"; Get(id) builds the key and Update clears it, so both must
    /// use the same format.
    /// </summary>
    private readonly string _cacheNameArticleId = "cacheArticleId";
    private readonly string _cacheNameArticleArchetype = "cacheArticleArchetype";
    private readonly string _cacheNameArticleFolder = "cacheArticleFolder";
    private readonly string _cacheNameArticlePredicate = "cacheArticlePredicate";
    
    /// <summary>
    /// The literal passed to the base constructor must match the id cache prefix above.
    /// </summary>
    public ArticleService(
        IArticleRepository articleRepository,
        ICachingService cachingService,
        ICoreLogger logger,
        IErrorFactory errorFactory) 
        : base(
            articleRepository, 
            cachingService, 
            "cacheArticleId", 
            logger, 
            errorFactory)
    {
        _articleRepository = articleRepository;
        _cachingService = cachingService;
        _logger = logger;
    }
    
    /// <summary>
    /// Returns every article in the collection, read from the repository each time without the
    /// cache.
    /// </summary>
    public async Task<IEnumerable<ArticleModel>> GetAll()
    {
        try
        {
            // The predicate Id != null matches every stored article that has an id, which makes
            // this a read of the whole collection.
            var result = await _articleRepository.GetMany(x => x.Id != null);
            // Only a null result is logged; an empty list comes back without a warning.
            if (result == null)
                _logger.LogWarning(
                    CommonErrorUtil.BaseArticleListNotExist,
                    "No article existed in article collection.",
                    string.Empty
                    , "GetAll");

            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(
                CommonErrorUtil.DbException,
                "Failed to get all articles in article collection because an exception has occurred.",
                string.Empty,
                e, 
                methodName: "GetAll");
            // A bare throw rethrows the same exception object, so callers still see where the
            // repository failed.
            throw;
        }
    }

    public async Task<IEnumerable<ArticleModel?>?> GetAllByArchetype(Archetype archetype)
    {
        try
        {
            // The enum is compared by its underlying integer, so an archetype whose value is 3
            // matches stored articles with Type == 3.
            var result = await _articleRepository.GetMany(x => x.Type == (int)archetype);
            if (result == null)
                _logger.LogWarning(
                    CommonErrorUtil.DbException,
                    $"No article list with archetype {archetype} existed in article collection.",
                    $"archetype: {archetype}", 
                    methodName: "GetAllByArchetype");

            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(
                CommonErrorUtil.DbException,
                $"Failed to get all articles in article collection with archetype {archetype} because an exception has occurred.",
                $"archetype: {archetype}",
                e, 
                methodName: "GetAllByArchetype");
            throw;
        }
        
    }

    public async Task<ArticleModel?> Get(string id)
    {
        try
        {
            // Reads through the caching service, handing it the key, the repository's Get as the
            // loader and the id to pass to it.
            var result = await _cachingService.GetDataByIdFromRepository(
                _cacheNameArticleId + "_" + id,
                _articleRepository.Get, 
                id);
            // A null is logged and returned, not thrown, so callers must check for a missing
            // article themselves.
            if (result == null)
                _logger.LogWarning(
                    CommonErrorUtil.BaseArticleNotExist,
                    "No article with id " + id + " existed in article collection.",
                    "id: " + id, 
                    methodName: "Get");

            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(
                CommonErrorUtil.DbException,
                "Failed to get article with id " + id + " because an exception has occurred.",
                "id: " + id,
                e, 
                methodName: "Get");
            throw;
        }

    }
    
    /// <summary>
    /// Looks up one article by an arbitrary expression, going directly to the repository with no
    /// caching.
    /// </summary>
    public async Task<ArticleModel?> Get(Expression<Func<ArticleModel, bool>> predicate)
    {
        try
        {
            var result = await _articleRepository.Get(predicate);
            // The predicate is written into the log through the expression's own text form, so the
            // log shows which query found nothing.
            if (result == null)
                _logger.LogWarning(
                    CommonErrorUtil.BaseArticleNotExist,
                    "No data with given predicate existed in article collection.",
                    $"predicate: {predicate}",
                    methodName: "Get");

            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(
                CommonErrorUtil.DbException,
                "Failed to get article by given predicate because an exception has occurred.",
                $"predicate: {predicate}",
                e, 
                methodName: "Get");
            throw;
        }
    }


    public async Task<IEnumerable<ArticleModel?>?> GetAllByFolder(int folder)
    {
        IEnumerable<ArticleModel?>? result;

        try
        {
            // Folder is matched by exact integer equality, and the cache is not consulted.
            result = await _articleRepository.GetMany(a => a.Folder == folder);
            if (result == null)
            {
                _logger.LogWarning(CommonErrorUtil.BaseArticleListNotExist,
                    $"No data list with folder {folder} existed in article collection.", $"folder: {folder}",
                    methodName: "GetAllByFolder");
            }

            return result;
        }
        catch (Exception e)
        {
            _logger.LogError(CommonErrorUtil.DbException,
                $"Failed to get article list with folder {folder} because an exception has occurred.",
                $"folder: {folder}",
                e, 
                methodName: "GetAllByFolder");
            throw;
        }
    }

    public async Task<ArticleModel> Create(ArticleModel articleModel)
    {
        try
        {
            // Create does not touch the cache.
            await _articleRepository.Create(articleModel);
            // Returns the same instance the caller passed in, not a copy reloaded from the
            // repository.
            return articleModel;
        }
        catch (Exception e)
        {
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed,
                $"Failed to create article with ID " + articleModel.Id + " because an exception has occurred.", "id: " + articleModel.Id,
                e, 
                methodName: "Create");
            throw;
        }
    }

    public async Task<bool> Update(ArticleModel articleModel)
    {
        try
        {
            // The repository write happens before the cache entry is cleared; if Update throws,
            // the Remove below never runs and the cached copy stays.
            var result = await _articleRepository.Update(articleModel);
            // Removes the cached entry even when the update reported false, so the next Get(id)
            // goes back through the loader for this id.
            await _cachingService.Remove(_cacheNameArticleId + "_" + articleModel.Id);
            // A false result is logged as critical but returned normally, leaving the caller to
            // decide how to react.
            if (!result) 
                _logger.LogCritical(CommonErrorUtil.DbExecutionFailed, "Failed to update article with ID " +
                articleModel.Id + " because update result is not true.", "id: " + articleModel.Id, methodName: "Update");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogCritical(CommonErrorUtil.DbExecutionFailed, "Failed to update article with ID "+ 
            articleModel.Id +" because an exception has occurred.", "id: " + articleModel.Id,
                e, 
                methodName: "Update");
            throw;
        }
    }
}
