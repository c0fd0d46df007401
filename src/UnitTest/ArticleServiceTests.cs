/*
 * Tests ArticleService through a Library instance that supplies services, fresh ids and the codes
 * logged at a given level. The facts cover listing by archetype and folder, and reading by id
 * versus by predicate. They also cover the by-id cache, the warning for a missing article, and how
 * cache failures and store failures are logged.
 */
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Interfaces.Article;
using Mythic.Repo.Api.Common.Models.Article;
using Mythic.Repo.Api.Common.Services;
using Mythic.Repo.Api.Common.Utils;
using Serilog.Events;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class ArticleServiceTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every test starts with its own
        /// Library.
        /// </summary>
        private readonly Library _library = new();
        private readonly IArticleService _service;

        public ArticleServiceTests()
        {
            _service = _library.Get<IArticleService>();
        }

        /// <summary>
        /// Setting Content.Unlocked to the title lets a test check that a nested field survives
        /// storage.
        /// </summary>
        private async Task<ArticleModel> Create(string title, Archetype type, int folder) =>
            await _service.Create(new ArticleModel { Title = title, Type = (int)type, Folder = folder, Content = new ArticleContent { Locked = "?", Unlocked = title } });

        [Fact]
        public async Task ListsGetsCreatesAndUpdatesArticles()
        {
            var first = await Create("Kraken", Archetype.Champion, 1);
            await Create("Wyvern", Archetype.Mastermind, 1);
            await Create("Siren", Archetype.Champion, 2);

            // 24 characters is the length of an ObjectId in hex, which shows that Create assigned
            // an id.
            Assert.Equal(24, first.Id.Length);
            // The expected order is the insertion order.
            Assert.Equal(new[] { "Kraken", "Wyvern", "Siren" }, (await _service.GetAll()).Select(a => a.Title));
            Assert.Equal(new[] { "Kraken", "Siren" }, (await _service.GetAllByArchetype(Archetype.Champion)).Select(a => a.Title));
            Assert.Equal(new[] { "Kraken", "Wyvern" }, (await _service.GetAllByFolder(1)).Select(a => a.Title));
            Assert.Equal("Kraken", (await _service.Get(first.Id)).Content.Unlocked);
            Assert.Equal(first.Id, (await _service.Get(a => a.Title == "Kraken")).Id);

            first.Title = "Great Kraken";
            Assert.True(await _service.Update(first));
            Assert.Equal("Great Kraken", (await _service.Get(first.Id)).Title);
            Assert.Equal("Great Kraken", (await _service.Get(a => a.Folder == 1 && a.Type == (int)Archetype.Champion)).Title);
        }

        [Fact]
        public async Task SecondReadByIdIsServedFromTheCache()
        {
            var article = await Create("Kraken", Archetype.Champion, 1);
            await _service.Get(article.Id);

            // The write goes straight through the repository, past the service, so the copy the
            // service cached by id is not dropped.
            await _library.Get<IArticleRepository>().Update(new ArticleModel { Id = article.Id, Title = "Changed behind the cache" });

            // A read by id is served from the cache and still shows the old title; a read by
            // predicate goes to the store and sees the new one.
            Assert.Equal("Kraken", (await _service.Get(article.Id)).Title);
            Assert.Equal("Changed behind the cache", (await _service.Get(a => a.Id == article.Id)).Title);
        }

        [Fact]
        public async Task MissingArticleGivesNullAndAWarningAndIsNotCached()
        {
            var id = Library.NewId();
            Assert.Null(await _service.Get(id));
            Assert.Empty(await _service.GetAllByFolder(9));
            // Exactly one BaseArticleNotExist warning is expected across the two lookups.
            Assert.Equal(new[] { CommonErrorUtil.BaseArticleNotExist.code }, _library.Codes(LogEventLevel.Warning));

            // Because the null result was not cached, an article created later under the same id
            // is found on the next read.
            await _service.Create(new ArticleModel { Id = id, Title = "Late arrival" });
            Assert.Equal("Late arrival", (await _service.Get(id)).Title);
        }

        [Fact]
        public async Task FailingCacheIsLoggedAndTheRepositoryServesTheRead()
        {
            var library = new Library(cache: new UnreachableCache());
            var service = library.Get<IArticleService>();
            var article = await service.Create(new ArticleModel { Title = "Kraken" });

            Assert.Equal("Kraken", (await service.Get(article.Id)).Title);
            // Two CacheFailed errors are expected, matching the failed read and the failed
            // write-back in GetDataByIdFromRepository; the read itself still succeeds from the
            // repository.
            Assert.Equal(new[] { CommonErrorUtil.CacheFailed.code, CommonErrorUtil.CacheFailed.code }, library.Codes(LogEventLevel.Error));
        }

        [Fact]
        public async Task StoreFailureIsLoggedAndRethrown()
        {
            var service = new Library(new UnreachableConnector());

            // The store's TimeoutException reaches the caller, and one DbException error is
            // logged.
            await Assert.ThrowsAsync<TimeoutException>(() => service.Get<IArticleService>().GetAll());
            Assert.Equal(new[] { CommonErrorUtil.DbException.code }, service.Codes(LogEventLevel.Error));
        }
    }
}
