/*
 * Wires the library's repositories and services into a caller's container in one call. Every
 * registration is scoped, so within one scope each service shares a single instance of a
 * dependency such as ICachingService. The container builds most types from their constructors.
 * MongoHealthService is built by a factory from the health repository and Serilog.ILogger. The
 * caller-supplied types listed in the summary must be registered first, or resolving the services
 * that depend on them fails.
 */
using Microsoft.Extensions.DependencyInjection;
using Mythic.Repo.Api.Common.Interfaces.Article;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.Casefile;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Interfaces.MythicCasefile;
using Mythic.Repo.Api.Common.Interfaces.MythicRecord;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Interfaces.Vote;
using Mythic.Repo.Api.Common.Repositories;
using Mythic.Repo.Api.Common.Repositories.Article;
using Mythic.Repo.Api.Common.Repositories.BaseMythic;
using Mythic.Repo.Api.Common.Repositories.Casefile;
using Mythic.Repo.Api.Common.Repositories.MythicCasefile;
using Mythic.Repo.Api.Common.Repositories.MythicRecord;
using Mythic.Repo.Api.Common.Repositories.Vote;
using Mythic.Repo.Api.Common.Repository.CAB;
using Mythic.Repo.Api.Common.Repository.CCQ;
using Mythic.Repo.Api.Common.Repository.Player;
using Mythic.Repo.Api.Common.Services;
using Mythic.Repo.Api.Common.Services.Utils;

namespace Mythic.Repo.Api.Common
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the library's repositories and services. The caller supplies MongoDbConnector,
        /// CoreLogger and ICoreLogger, ErrorFactory and IErrorFactory, Serilog.ILogger and
        /// IDistributedCache.
        /// </summary>
        public static IServiceCollection AddMythicRepoApiCommon(this IServiceCollection services)
        {
            // AddScoped adds a new descriptor on each call, so calling this method twice registers
            // each type twice, and single resolution takes the last one.
            services.AddScoped<IArticleRepository, ArticleRepository>();
            services.AddScoped<IBaseMythicRepository, BaseMythicRepository>();
            services.AddScoped<ICabRepository, CabRepository>();
            services.AddScoped<ICabTrackerRepository, CabTrackerRepository>();
            services.AddScoped<ICcqRepository, CcqRepository>();
            services.AddScoped<ICcqTrackerRepository, CcqTrackerRepository>();
            services.AddScoped<ICasefileRepository, CasefileRepository>();
            services.AddScoped<ICasefileTrackerRepository, CasefileTrackerRepository>();
            services.AddScoped<IMythicCasefileRepository, MythicCasefileRepository>();
            services.AddScoped<IMythicRecordRepository, MythicRecordRepository>();
            services.AddScoped<IPlayerRepository, PlayerRepository>();
            services.AddScoped<IVoteRepository, VoteRepository>();
            // IMongoHealthRepository is internal, so only this assembly can register it; callers
            // reach the health check through IMongoHealthService.
            services.AddScoped<IMongoHealthRepository, MongoHealthRepository>();

            // CachingService needs IDistributedCache and ICoreLogger from the caller; without
            // them, GetRequiredService throws InvalidOperationException when it resolves the
            // service.
            services.AddScoped<ICachingService, CachingService>();
            services.AddScoped<IArticleService, ArticleService>();
            services.AddScoped<IBaseMythicService, BaseMythicService>();
            services.AddScoped<IMythicRecordService, MythicRecordService>();
            services.AddScoped<ICasefileService, CasefileService>();
            services.AddScoped<ICabService, CabService>();
            services.AddScoped<ICcqService, CcqService>();
            services.AddScoped<IPlayerBuilder, PlayerBuilder>();
            // The factory resolves both dependencies from the current scope; Serilog.ILogger must
            // be registered by the caller, or GetRequiredService throws.
            services.AddScoped<IMongoHealthService>(provider => new MongoHealthService(
                provider.GetRequiredService<IMongoHealthRepository>(), provider.GetRequiredService<Serilog.ILogger>()));
            return services;
        }
    }
}
