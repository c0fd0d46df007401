/*
 * Tests the shared BaseService operations through IArticleService used as
 * IBaseService<ArticleModel>. These include counting, bulk create, cursor pagination, exclusion
 * and inclusion projections, random picks, updates and deletes. A second fact checks that writes
 * drop the document cached by id. A third checks that store failures are logged with
 * ErrorFactory's codes at Error and Fatal level and then rethrown.
 */
using Mythic.Core.Log.Utils;
using Mythic.Core.MongoDB;
using Mythic.Repo.Api.Common.Models.Article;
using Mythic.Repo.Api.Common.Services;
using Serilog.Events;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class BaseServiceTests
    {
        /// <summary>
        /// A new Library is built on each call, optionally around a given connector.
        /// </summary>
        private static IBaseService<ArticleModel> Service(MongoDbConnector? connector = null) =>
            new Library(connector).Get<IArticleService>();

        private static ArticleModel Article(int folder, string title) =>
            new() { Folder = folder, Title = title, Code = "C-" + title, Content = new ArticleContent { Locked = "locked", Unlocked = "unlocked" } };

        [Fact]
        public async Task CountsCreatesPagesProjectsPicksUpdatesAndDeletes()
        {
            var service = Service();
            // i % 2 puts A1, A3 and A5 in folder 1 and A2 and A4 in folder 0, which gives the
            // count of 3 below.
            var articles = Enumerable.Range(1, 5).Select(i => Article(i % 2, "A" + i)).ToList();
            Assert.True(await service.CreateMany(articles));

            Assert.Equal(5, await service.Count());
            Assert.Equal(3, await service.Count(a => a.Folder == 1));

            // With no cursor and page size 2, ascending order gives A1 A2 and descending order
            // gives A5 A4.
            var firstPage = (await service.GetWithPagination(null!, 2, 0, 0, true)).ToList();
            Assert.Equal(new[] { "A1", "A2" }, firstPage.Select(a => a.Title));
            Assert.Equal(new[] { "A5", "A4" }, (await service.GetWithPagination(null!, 2, 0, 0, false)).Select(a => a.Title));
            // Ascending pages of size 2 are A1 A2, then A3 A4, then A5, so target page 2 holds
            // only A5.
            Assert.Equal(new[] { "A5" }, (await service.GetWithPagination(firstPage[0].Id, 2, 0, 2, true)).Select(a => a.Title));
            // Folder 0 holds A2 and A4; with page size 1, ascending page 1 is A4.
            Assert.Equal(new[] { "A4" }, (await service.GetWithPagination(null!, 1, 0, 1, a => a.Folder == 0, true)).Select(a => a.Title));

            // The second argument names the fields to leave out: Content here, both Content and
            // Code through the anonymous type, and Title in the GetMany call.
            var withoutContent = await service.Get(articles[0].Id, a => a.Content);
            Assert.Equal("A1", withoutContent.Title);
            Assert.Null(withoutContent.Content);
            Assert.Null((await service.Get(a => a.Title == "A2", a => new { a.Content, a.Code })).Code);
            Assert.All(await service.GetMany(a => a.Folder == 0, a => a.Title), a => Assert.Null(a.Title));
            // Inclusion keeps only the nested Unlocked field plus Id, so Locked and Title come
            // back null.
            var onlyContent = await service.GetInclusion(articles[2].Id, a => a.Content.Unlocked);
            Assert.Equal(articles[2].Id, onlyContent.Id);
            Assert.Equal("unlocked", onlyContent.Content.Unlocked);
            Assert.Null(onlyContent.Content.Locked);
            Assert.Null(onlyContent.Title);
            Assert.Null((await service.GetInclusion(a => a.Title == "A4", a => a.Code)).Title);

            Assert.Contains((await service.GetSingleRandom()).Id, articles.Select(a => a.Id));
            // The predicate leaves only A3 to pick from, so the random result is fixed.
            Assert.Equal("A3", (await service.GetSingleRandom(a => a.Title == "A3")).Title);

            articles[0].Title = "A1 revised";
            Assert.Equal("A1 revised", (await service.UpdateWithReturn(articles[0])).Title);

            Assert.True(await service.Delete(articles[0].Id));
            // A1 was deleted and folder 0 held A2 and A4, so A3 and A5 remain; the predicate Id !=
            // null matches every document.
            Assert.True(await service.DeleteMany(a => a.Folder == 0));
            Assert.Equal(new[] { "A3", "A5" }, (await service.GetMany(a => a.Id != null)).Select(a => a.Title));
            Assert.True(await service.DeleteAll());
            Assert.Equal(0, await service.Count());
        }

        [Fact]
        public async Task WritesDropTheDocumentCachedById()
        {
            var service = Service();
            var article = Article(1, "A1");
            await service.Create(article);
            Assert.Equal("A1", (await service.Get(article.Id)).Title);

            article.Title = "A1 revised";
            // The next read by id shows the new title, so UpdateWithReturn dropped the cached
            // copy.
            await service.UpdateWithReturn(article);
            Assert.Equal("A1 revised", (await service.Get(article.Id)).Title);
            article.Title = "A1 again";
            // The cast reaches Update and Get on BaseService<ArticleModel> itself; the title read
            // back shows that this path drops the cached copy too.
            await ((BaseService<ArticleModel>)service).Update(article);
            Assert.Equal("A1 again", (await ((BaseService<ArticleModel>)service).Get(article.Id)).Title);

            await service.Delete(article.Id);
            // After Delete the read by id gives null instead of a cached document.
            Assert.Null(await service.Get(article.Id));
        }

        [Fact]
        public async Task FailureIsLoggedWithTheFactoryErrorAndRethrown()
        {
            var library = new Library(new UnreachableConnector());
            IBaseService<ArticleModel> service = library.Get<IArticleService>();

            await Assert.ThrowsAsync<TimeoutException>(() => service.Count());
            // Both calls rethrow TimeoutException after logging.
            await Assert.ThrowsAsync<TimeoutException>(() => service.Delete("x"));

            // A new ErrorFactory supplies the expected codes: the two failing calls log one code
            // at Error level and one at Fatal level.
            var errors = new ErrorFactory();
            Assert.Equal(new[] { errors.CreateDbFailedCountData().code }, library.Codes(LogEventLevel.Error));
            Assert.Equal(new[] { errors.CreateDbExecutionFailed().code }, library.Codes(LogEventLevel.Fatal));
        }
    }
}
