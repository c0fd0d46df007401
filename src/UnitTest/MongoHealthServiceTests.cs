/*
 * Checks the MongoDB health check both ways. With the in-memory connector it returns true, leaves
 * a document in the MythicRepository "health" collection and logs no error. With a connector whose
 * every collection access times out, it throws ErrorException carrying CommonErrorUtil.DbException
 * and logs exactly one error, coded HealthCheckCreateFailed.
 */
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Core.ProjectCore.Errors;
using Mythic.Repo.Api.Common.Services;
using Mythic.Repo.Api.Common.Utils;
using Serilog.Events;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class MongoHealthServiceTests
    {
        [Fact]
        public async Task WritesAHealthRecordAndReadsItBack()
        {
            var library = new Library();

            Assert.True(await library.Get<IMongoHealthService>().CheckMongoDB());
            // Assert.Single also proves that one check writes exactly one health document.
            var record = Assert.Single(library.Get<MongoDbConnector>().GetCollection(DatabaseNameUtility.MythicRepository, "health"));
            Assert.StartsWith("test-", record["Test"].AsString);
            Assert.Empty(library.Codes(LogEventLevel.Error));
        }

        [Fact]
        public async Task FailingStoreGivesErrorExceptionWithDbException()
        {
            var library = new Library(new UnreachableConnector());

            var exception = await Assert.ThrowsAsync<ErrorException>(() => library.Get<IMongoHealthService>().CheckMongoDB());

            Assert.Same(CommonErrorUtil.DbException, exception.Error);
            Assert.Equal(new[] { CommonErrorUtil.HealthCheckCreateFailed.code }, library.Codes(LogEventLevel.Error));
        }
    }
}
