using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Bson;
using Mythic.Core.Interfaces.Log;
using Mythic.Core.Log.Logger;
using Mythic.Core.Log.Utils;
using Mythic.Core.MongoDB;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Mythic.Repo.Api.Common.UnitTest
{
    /// <summary>
    /// The library as a caller sets it up: the stand-in's connector, logger and error factory, a
    /// Serilog logger whose events the tests read, a memory cache and the library's registration.
    /// </summary>
    public sealed class Library : ILogEventSink
    {
        public readonly List<LogEvent> Events = new();
        public readonly IServiceProvider Services;

        public Library(MongoDbConnector? connector = null, IDistributedCache? cache = null, Action<IServiceCollection>? replace = null)
        {
            var services = new ServiceCollection();
            services.AddSingleton(connector ?? new MongoDbConnector());
            services.AddSingleton<Serilog.ILogger>(new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(this).CreateLogger());
            services.AddSingleton<CoreLogger>();
            services.AddSingleton<ICoreLogger>(provider => provider.GetRequiredService<CoreLogger>());
            services.AddSingleton<ErrorFactory>();
            services.AddSingleton<IErrorFactory>(provider => provider.GetRequiredService<ErrorFactory>());
            services.AddDistributedMemoryCache();
            if (cache != null) services.AddSingleton(cache);
            services.AddMythicRepoApiCommon();
            replace?.Invoke(services);
            Services = services.BuildServiceProvider().CreateScope().ServiceProvider;
        }

        public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

        public void Emit(LogEvent logEvent)
        {
            lock (Events) Events.Add(logEvent);
        }

        /// <summary>
        /// The error codes logged at a level, in order.
        /// </summary>
        public List<string> Codes(LogEventLevel level) =>
            Events.Where(e => e.Level == level).Select(e => ((ScalarValue)e.Properties["Code"]).Value!.ToString()!).ToList();

        public static string NewId() => ObjectId.GenerateNewId().ToString();
    }

    /// <summary>
    /// A store that cannot be reached: every collection access fails.
    /// </summary>
    public sealed class UnreachableConnector : MongoDbConnector
    {
        public override List<BsonDocument> GetCollection(string databaseName, string collectionName) =>
            throw new TimeoutException("The store did not answer.");
    }

    /// <summary>
    /// A cache that cannot be reached: every call fails.
    /// </summary>
    public sealed class UnreachableCache : IDistributedCache
    {
        private static Exception Down() => new TimeoutException("The cache did not answer.");
        public byte[]? Get(string key) => throw Down();
        public Task<byte[]?> GetAsync(string key, CancellationToken token = default) => throw Down();
        public void Set(string key, byte[] value, DistributedCacheEntryOptions options) => throw Down();
        public Task SetAsync(string key, byte[] value, DistributedCacheEntryOptions options, CancellationToken token = default) => throw Down();
        public void Refresh(string key) => throw Down();
        public Task RefreshAsync(string key, CancellationToken token = default) => throw Down();
        public void Remove(string key) => throw Down();
        public Task RemoveAsync(string key, CancellationToken token = default) => throw Down();
    }
}
