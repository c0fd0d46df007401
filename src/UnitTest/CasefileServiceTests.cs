/*
 * Exercises the case-file service against a fresh in-memory store. Two case files are created and
 * read back in several ways: all at once, by a RecordId predicate, by id, and by predicate again
 * after Essay is edited. Only the first carries recordId, so the predicate must pick out just its
 * title. An id that was never stored gives null.
 */
using Mythic.Repo.Api.Common.Models.MythicCasefile;
using Mythic.Repo.Api.Common.Services;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class CasefileServiceTests
    {
        [Fact]
        public async Task ListsGetsCreatesAndUpdatesCaseFiles()
        {
            var service = new Library().Get<ICasefileService>();
            var recordId = Library.NewId();
            var first = new MythicCasefileModel { Title = "Harbour sighting", RecordId = recordId };
            Assert.True(await service.Create(first));
            Assert.True(await service.Create(new MythicCasefileModel { Title = "Lighthouse log", RecordId = Library.NewId() }));

            Assert.Equal(2, (await service.GetAll()).Count());
            Assert.Equal(new[] { "Harbour sighting" }, (await service.GetManyByPredicate(c => c.RecordId == recordId)).Select(c => c.Title));
            Assert.Equal("Harbour sighting", (await service.Get(first.Id)).Title);

            first.Essay = "Three witnesses";
            Assert.True(await service.Update(first));
            Assert.Equal("Three witnesses", (await service.Get(c => c.RecordId == recordId)).Essay);
            Assert.Null(await service.Get(Library.NewId()));
        }
    }
}
