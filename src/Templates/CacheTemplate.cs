using Microsoft.Extensions.Caching.Distributed;

namespace Mythic.Repo.Api.Common.Templates
{
    /// <summary>
    /// Template for <see cref="IDistributedCache"/>
    /// </summary>
    public sealed class CacheTemplate
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Set <see cref="DistributedCacheEntryOptions"/> for questions cache data
        /// </summary>
        public static readonly DistributedCacheEntryOptions QuestionsCacheOptions = new()
        {
            // Absolute cache 3 Hour
            AbsoluteExpirationRelativeToNow = TimeSpan.FromHours(3),
            // Invalidate cache after 1 hour
            SlidingExpiration = TimeSpan.FromHours(1)
        };
    }
}
