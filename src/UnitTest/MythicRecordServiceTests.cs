/*
 * Tests the record service, which answers with pairs of a base entry and its record (BaseMythic
 * and MyhticArticle). Records are created through the service and base entries straight through
 * the base repository, linked by the record id used as ArticleId. The cases cover page counts and
 * paging over base entries, the warning codes logged when either side of a pair is missing, and
 * soft deletion, which marks base entries (including those of a record's case files) instead of
 * removing records.
 */
using Microsoft.Extensions.DependencyInjection;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Interfaces.BaseMythic;
using Mythic.Repo.Api.Common.Interfaces.MythicRecord;
using Mythic.Repo.Api.Common.Models.BaseMythic;
using Mythic.Repo.Api.Common.Models.MythicRecord;
using Mythic.Repo.Api.Common.Services;
using Mythic.Repo.Api.Common.Utils;
using Serilog.Events;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    /// <summary>
    /// A base entry store that answers a page with null.
    /// </summary>
    public sealed class NullPageRepository : BaseMongoRepository<BaseMythicModel>, IBaseMythicRepository
    {
        /// <summary>
        /// Logger and error factory go in as null; BaseMongoRepository's constructor stores
        /// neither.
        /// </summary>
        public NullPageRepository(MongoDbConnector connector) : base(connector, DatabaseNameUtility.MythicRepository, "BaseMythic", null!, null!) { }

        /// <summary>
        /// Calls through IBaseMythicRepository reach these hiding methods rather than the base
        /// ones, because the class names that interface again, so its members are mapped here
        /// first.
        /// </summary>
        public new Task<IEnumerable<BaseMythicModel>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, bool isAscending) =>
            Task.FromResult<IEnumerable<BaseMythicModel>>(null!);

        public new Task<IEnumerable<BaseMythicModel>> GetWithPagination(string? currentId, int pageSize, int currentPage, int targetPage, System.Linq.Expressions.Expression<Func<BaseMythicModel, bool>> predicate, bool isAscending) =>
            Task.FromResult<IEnumerable<BaseMythicModel>>(null!);
    }

    public class MythicRecordServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own Library and
        /// an empty store.
        /// </summary>
        private readonly Library _library = new();
        private readonly IMythicRecordService _service;
        private readonly IBaseMythicRepository _baseMythic;

        public MythicRecordServiceTests()
        {
            _service = _library.Get<IMythicRecordService>();
            _baseMythic = _library.Get<IBaseMythicRepository>();
        }

        /// <summary>
        /// A record and its base entry; without a record, only a base entry pointing at a new id.
        /// </summary>
        private async Task<string> Add(string code, SubmissionProgressEnum progress = SubmissionProgressEnum.Confirmed, bool withRecord = true, params string[] casefileIds)
        {
            // One id serves as the record's Id and as the base entry's ArticleId, which is how the
            // two are paired.
            var articleId = Library.NewId();
            if (withRecord)
                await _service.Create(new MythicRecordModel { Id = articleId, Title = code, CaseFileIDs = casefileIds });
            // The base entry's own Id is left unset, so Create gives it a new ObjectId, and
            // entries made later sort after earlier ones.
            await _baseMythic.Create(new BaseMythicModel { ArticleId = articleId, ArticleType = ArticleTypeEnum.MythicRecord, Code = code, SubmissionProgress = progress });
            return articleId;
        }

        [Fact]
        public async Task CountsGetsPagesListsCreatesUpdatesAndDeletesRecords()
        {
            var first = await Add("A");
            await Add("B", SubmissionProgressEnum.Draft);
            await Add("C");

            // Three entries at two per page round up to 2 pages; the Draft filter leaves one
            // entry, hence 1.
            Assert.Equal(2, await _service.GetTotalPagesCount(2));
            Assert.Equal(1, await _service.GetTotalPagesCount(b => b.SubmissionProgress == SubmissionProgressEnum.Draft, 2));
            Assert.Equal("A", (await _service.Get(first)).Title);

            var withBase = await _service.Get(b => b.Code == "C");
            // A lookup by a base-entry predicate must come back with the matching record attached.
            Assert.Equal(withBase.BaseMythic.ArticleId, withBase.MyhticArticle.Id);

            // No current id, so the page starts at targetPage × pageSize = 1 × 2 = 2 in A, B, C,
            // leaving only C.
            var secondPage = await _service.GetWithPagination(null, 2, 0, 1, true);
            Assert.Equal(new[] { "C" }, secondPage.Select(r => r.MyhticArticle.Title));
            // Filtering out A leaves B and C; at one per page, page 1 starts at index 1, giving C.
            var filtered = await _service.GetWithPagination(b => b.Code != "A", null, 1, 0, 1, true);
            Assert.Equal(new[] { "C" }, filtered.Select(r => r.BaseMythic.Code));
            // B was added as Draft, so only the list without drafts leaves it out.
            Assert.Equal(new[] { "A", "C" }, (await _service.GetAllWithoutDraft()).Select(r => r.MyhticArticle.Title));
            Assert.Equal(new[] { "A", "B", "C" }, (await _service.GetAll()).Select(r => r.MyhticArticle.Title));

            var record = await _service.Get(first);
            record.Essay = "Seen at dusk";
            Assert.True(await _service.Update(record));
            Assert.Equal("Seen at dusk", (await _service.Get(first)).Essay);

            Assert.True(await _service.Delete(first));
            Assert.True((await _baseMythic.Get(b => b.ArticleId == first)).IsDeleted);
        }

        [Fact]
        public async Task PageCountIsRoundedUp()
        {
            for (var i = 0; i < 25; i++) await Add("R" + i);

            // 25 entries: 25 / 10 rounds up to 3, and 25 / 5 is exactly 5.
            Assert.Equal(3, await _service.GetTotalPagesCount(10));
            Assert.Equal(5, await _service.GetTotalPagesCount(5));
        }

        [Fact]
        public async Task PageLeavesOutABaseEntryWhoseRecordIsMissing()
        {
            await Add("A");
            var missing = await Add("B", withRecord: false);
            await Add("C");

            // One page of three covers every base entry. B has no record, so it is dropped with
            // one MythicRecordNotExist warning rather than returned with a null record.
            var page = await _service.GetWithPagination(null, 3, 0, 0, true);

            Assert.Equal(new[] { "A", "C" }, page.Select(r => r.BaseMythic.Code));
            Assert.Equal(new[] { CommonErrorUtil.MythicRecordNotExist.code }, _library.Codes(LogEventLevel.Warning));
            // A single lookup, unlike a page, keeps the pair and leaves the record null.
            Assert.Null((await _service.Get(b => b.ArticleId == missing)).MyhticArticle);
        }

        [Fact]
        public async Task MissingBaseEntryGivesAnEmptyResultAndAWarning()
        {
            var result = await _service.Get(b => b.Code == "none");

            Assert.Null(result.BaseMythic);
            Assert.Null(result.MyhticArticle);
            Assert.Equal(new[] { CommonErrorUtil.BaseArticleNotExist.code }, _library.Codes(LogEventLevel.Warning));
        }

        [Fact]
        public async Task NullPageGivesAnEmptyListAndAWarning()
        {
            // The replacement is added after the library's own registrations, and the provider
            // resolves the last registration of a service, so IBaseMythicRepository becomes
            // NullPageRepository.
            var library = new Library(replace: services => services.AddScoped<IBaseMythicRepository, NullPageRepository>());
            var service = library.Get<IMythicRecordService>();

            Assert.Empty(await service.GetWithPagination(null, 2, 0, 0, true));
            Assert.Empty(await service.GetWithPagination(b => b.Code != "A", null, 2, 0, 0, true));
            // Each of the two calls logs its own BaseMythicListNotExist warning.
            Assert.Equal(new[] { CommonErrorUtil.BaseMythicListNotExist.code, CommonErrorUtil.BaseMythicListNotExist.code }, library.Codes(LogEventLevel.Warning));
        }

        [Fact]
        public async Task SoftDeleteMarksTheRecordAndItsCaseFiles()
        {
            var casefiles = new[] { Library.NewId(), Library.NewId() };
            foreach (var casefile in casefiles)
                await _baseMythic.Create(new BaseMythicModel { ArticleId = casefile, ArticleType = ArticleTypeEnum.MythicCasefile });
            var record = await Add("A", SubmissionProgressEnum.Confirmed, true, casefiles);
            var other = await Add("B");
            var entry = await _baseMythic.Get(b => b.ArticleId == record);
            Assert.False((await _library.Get<IBaseMythicService>().Get(entry.Id)).IsDeleted);

            Assert.True(await _service.Delete(record));
            Assert.True((await _library.Get<IBaseMythicService>().Get(entry.Id)).IsDeleted);

            var deleted = (await _baseMythic.GetMany(b => b.IsDeleted)).Select(b => b.ArticleId);
            // Exactly three entries must be marked: the record's and those of its two case files.
            // Sorting both sides makes the check independent of storage order.
            Assert.Equal(casefiles.Append(record).OrderBy(id => id), deleted.OrderBy(id => id));
            // Soft deletion leaves the record itself readable.
            Assert.NotNull(await _service.Get(record));
            Assert.False((await _baseMythic.Get(b => b.ArticleId == other)).IsDeleted);
        }

        [Fact]
        public async Task DeleteOfAMissingRecordOrCaseFileEntryDoesNotThrow()
        {
            Assert.False(await _service.Delete(Library.NewId()));

            // The one case-file id has no base entry, yet Delete must not throw and must still
            // mark the record's own entry.
            var record = await Add("A", SubmissionProgressEnum.Confirmed, true, Library.NewId());
            await _service.Delete(record);
            Assert.True((await _baseMythic.Get(b => b.ArticleId == record)).IsDeleted);
        }
    }
}
