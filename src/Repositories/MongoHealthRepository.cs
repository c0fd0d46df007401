/*
 * Gives the health check a HealthModel repository, stored under the name "health" in the
 * MythicRepository database through the shared base repository.
 */
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Models.HealthModel;

namespace Mythic.Repo.Api.Common.Repositories;

internal sealed class MongoHealthRepository : BaseRepository<HealthModel>, IMongoHealthRepository
{
    public MongoHealthRepository(MongoDbConnector mongoDbConnector, Serilog.ILogger logger) 
        : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "health", logger)
    {}
}
