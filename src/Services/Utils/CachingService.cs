/*
 * Wraps IDistributedCache as a read-through cache for documents stored as BSON.
 * GetDataByIdFromRepository reads the key unless forceRefresh is set. On a miss it calls the
 * supplied loader with the id and writes a non-null result back with
 * CacheTemplate.QuestionsCacheOptions. Remove drops a key. Cache exceptions are logged with
 * CommonErrorUtil.CacheFailed and swallowed, while an exception from the loader propagates to the
 * caller.
 */
using Microsoft.Extensions.Caching.Distributed;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Templates;
using Mythic.Repo.Api.Common.Utils;

namespace Mythic.Repo.Api.Common.Services.Utils
{
    /// <summary>
    /// Keeps documents in the caller's IDistributedCache as BSON, with the questions cache options.
    /// A failing cache is logged and the document is read from the repository instead.
    /// </summary>
    public sealed class CachingService : ICachingService
    {
        private readonly IDistributedCache _cache;
        private readonly ICoreLogger _logger;

        public CachingService(IDistributedCache cache, ICoreLogger logger)
        {
            _cache = cache;
            _logger = logger;
        }

        public async Task<T> GetDataByIdFromRepository<T>(string key, Func<string, Task<T>> getFromRepository, string id, bool forceRefresh = false)
        {
            try
            {
                // forceRefresh skips only the read; the fresh result is still written back and
                // replaces the cached copy.
                var cached = forceRefresh ? null : await _cache.GetAsync(key);
                // Deserialization sits inside the try, so a corrupt or mismatched entry is logged
                // and the document is reloaded instead of failing the call.
                if (cached != null) return BsonSerializer.Deserialize<T>(cached);
            }
            catch (Exception e)
            {
                _logger.LogError(CommonErrorUtil.CacheFailed, "Failed to read cache key " + key + " because an exception has occurred.",
                    "key: " + key, e, nameof(GetDataByIdFromRepository));
            }

            var result = await getFromRepository(id);
            // A null result is not cached, so a missing document is looked up again on the next
            // call.
            if (result == null) return result;
            try
            {
                // ToBson runs inside the try, so a serialization failure is logged like a cache
                // failure, and the loaded result is still returned.
                await _cache.SetAsync(key, result.ToBson(), CacheTemplate.QuestionsCacheOptions);
            }
            catch (Exception e)
            {
                _logger.LogError(CommonErrorUtil.CacheFailed, "Failed to write cache key " + key + " because an exception has occurred.",
                    "key: " + key, e, nameof(GetDataByIdFromRepository));
            }
            return result;
        }

        public async Task Remove(string key)
        {
            try
            {
                // A failed removal is only logged, so the old entry can stay cached and be served
                // until it expires under the cache options.
                await _cache.RemoveAsync(key);
            }
            catch (Exception e)
            {
                _logger.LogError(CommonErrorUtil.CacheFailed, "Failed to remove cache key " + key + " because an exception has occurred.",
                    "key: " + key, e, nameof(Remove));
            }
        }
    }
}
