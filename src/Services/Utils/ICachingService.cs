namespace Mythic.Repo.Api.Common.Services.Utils
{
    public interface ICachingService
    {
        /// <summary>
        /// Reads the key from the cache; on a miss, or with forceRefresh, loads the id through
        /// getFromRepository and caches a non-null result.
        /// </summary>
        Task<T> GetDataByIdFromRepository<T>(string key, Func<string, Task<T>> getFromRepository, string id, bool forceRefresh = false);

        /// <summary>
        /// Drops the key, so that the next read loads the document from the repository again.
        /// </summary>
        Task Remove(string key);
    }
}
