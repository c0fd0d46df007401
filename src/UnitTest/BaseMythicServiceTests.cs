/*
 * Tests BaseMythicService operations on base entries, and checks that an article and a base entry
 * with the same id are not mixed up in the cache. The first fact creates entries, gets them by id
 * and by predicate, lists them, filters by ArticleType, updates one and deletes one. The second
 * fact creates an article under a base entry's id and reads both.
 */
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Models.Article;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Services;
using Serilog.Events;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class BaseMythicServiceTests
    {
        [Fact]
        public async Task GetsListsCreatesUpdatesAndDeletesBaseEntries()
        {
            var service = new Library().Get<IBaseMythicService>();
            var record = await service.Create(new BaseMythicModel { ArticleId = Library.NewId(), ArticleType = ArticleTypeEnum.MythicRecord, Code = "MR-1" });
            var casefile = await service.Create(new BaseMythicModel { ArticleId = Library.NewId(), ArticleType = ArticleTypeEnum.MythicCasefile, Code = "CF-1" });

            Assert.Equal("MR-1", (await service.Get(record.Id)).Code);
            Assert.Equal(casefile.Id, (await service.Get(b => b.ArticleId == casefile.ArticleId)).Id);
            Assert.Equal(2, (await service.GetAll()).Count());
            Assert.Equal(new[] { "CF-1" }, (await service.GetManyByPredicate(b => b.ArticleType == ArticleTypeEnum.MythicCasefile)).Select(b => b.Code));

            // This read caches the entry with Point 0; the read by id after Update returns 7,
            // which shows that Update replaced or dropped the cached copy.
            Assert.Equal(0, (await service.Get(casefile.Id)).Point);
            casefile.Point = 7;
            Assert.True(await service.Update(casefile));
            Assert.Equal(7, (await service.Get(b => b.Code == "CF-1")).Point);
            Assert.Equal(7, (await service.Get(casefile.Id)).Point);

            Assert.True(await service.Delete(record.Id));
            Assert.Null(await service.Get(record.Id));
            // Deleting an id that is already gone returns false instead of throwing.
            Assert.False(await service.Delete(record.Id));
            Assert.Equal(new[] { "CF-1" }, (await service.GetAll()).Select(b => b.Code));
        }

        [Fact]
        public async Task ArticleAndBaseEntryWithTheSameIdAreCachedApart()
        {
            var library = new Library();
            var entry = await library.Get<IBaseMythicService>().Create(new BaseMythicModel { ArticleId = Library.NewId(), Code = "MR-1" });
            var articles = library.Get<IArticleService>();
            // The article gets entry.Id, so both services are asked for the same id.
            await articles.Create(new ArticleModel { Id = entry.Id, Title = "Kraken", Code = "A-1" });

            Assert.Equal("Kraken", (await articles.Get(entry.Id)).Title);
            Assert.Equal("MR-1", (await library.Get<IBaseMythicService>().Get(entry.Id)).Code);
            // Correct values with no logged error hold only when the two services cache the same
            // id under different keys; a shared key would make one service deserialize the other's
            // document.
            Assert.Empty(library.Codes(LogEventLevel.Error));
        }
    }
}
