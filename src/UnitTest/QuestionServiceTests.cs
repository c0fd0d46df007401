/*
 * Tests the CAB and CCQ question services against the in-memory store and memory cache. Lookups by
 * id keep working after the stored question is deleted, which shows they are answered from the
 * cache. The random pickers must return only questions that fit.
 */
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Services;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class QuestionServiceTests
    {
        private readonly Library _library = new();

        [Fact]
        public async Task GetsCabByQuestionIdThroughTheCacheAndByType()
        {
            var repository = _library.Get<ICabRepository>();
            var cab = new CabModel { Type = 2, GameInstruction = "Match the tracks" };
            await repository.Create(cab);
            var service = _library.Get<ICabService>();

            Assert.Equal("Match the tracks", (await service.Get(cab.Id)).GameInstruction);
            Assert.Equal(cab.Id, (await service.GetByType(2)).Id);
            // No CAB of type 3 exists, so GetByType gives null.
            Assert.Null(await service.GetByType(3));

            await repository.Delete(cab.Id);
            // The document is gone, so this second read by id must come from the cache.
            Assert.Equal("Match the tracks", (await service.Get(cab.Id)).GameInstruction);
        }

        private async Task<CcqModel> AddCcq(string label, bool isBouncer = false, bool isHalfQuestion = false, int min = 0, int max = 0)
        {
            // Each question gets a fresh NextQuestionId and one answer, whose own NextQuestionId
            // is left unset.
            var ccq = new CcqModel { QuestionIdLabel = label, NextQuestionId = Library.NewId(), IsBouncer = isBouncer, IsHalfQuestion = isHalfQuestion, BouncerMinProgress = min, BouncerMaxProgress = max,
                Answers = new List<CcqAnswer> { new() { Label = "Yes", Scores = new[] { 1 } } } };
            await _library.Get<ICcqRepository>().Create(ccq);
            return ccq;
        }

        [Fact]
        public async Task GetsCcqByQuestionIdThroughTheCache()
        {
            var ccq = await AddCcq("Q1");
            var service = _library.Get<ICcqService>();

            Assert.Equal("Q1", (await service.Get(ccq.Id)).QuestionIdLabel);
            // The answer was created without NextQuestionId and must not pick one up from its
            // question.
            Assert.Null((await service.Get(ccq.Id)).Answers[0].NextQuestionId);
            await _library.Get<ICcqRepository>().DeleteAll();
            Assert.Equal("Q1", (await service.Get(ccq.Id)).QuestionIdLabel);
            Assert.Null(await service.Get(Library.NewId()));
        }

        [Fact]
        public async Task FirstQuestionIsNeitherABouncerNorAHalfQuestion()
        {
            await AddCcq("bouncer", isBouncer: true, min: 0, max: 100);
            await AddCcq("half", isHalfQuestion: true);
            var service = _library.Get<ICcqService>();
            // Only a bouncer and a half question exist, so there is no first question to give.
            Assert.Null(await service.GetRandomForFirstQuestion());

            await AddCcq("first");
            // The pick is random, so ten draws make it unlikely that a wrongly allowed question
            // goes unseen.
            for (var i = 0; i < 10; i++)
                Assert.Equal("first", (await service.GetRandomForFirstQuestion()).QuestionIdLabel);
        }

        [Fact]
        public async Task BouncerWindowLiesInsideTheAskedRange()
        {
            await AddCcq("question", min: 30, max: 50);
            await AddCcq("starts early", isBouncer: true, min: 10, max: 50);
            await AddCcq("ends late", isBouncer: true, min: 30, max: 70);
            var service = _library.Get<ICcqService>();
            // For the range 20 to 60: "question" is not a bouncer, "starts early" begins at 10
            // (before 20) and "ends late" ends at 70 (after 60), so none qualifies.
            Assert.Null(await service.GetRandomBouncer(20, 60));

            await AddCcq("inside", isBouncer: true, min: 30, max: 50);
            for (var i = 0; i < 10; i++)
                Assert.Equal("inside", (await service.GetRandomBouncer(20, 60)).QuestionIdLabel);
            // A window equal to the asked range, 30 to 50, still counts as inside.
            Assert.Equal("inside", (await service.GetRandomBouncer(30, 50)).QuestionIdLabel);
        }
    }
}
