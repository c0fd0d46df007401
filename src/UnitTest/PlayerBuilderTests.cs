/*
 * Tests how the player builder fills a player's CAB, case-file and CCQ trackers from the separate
 * per-type tracker collections. A player is stored first, and tracker documents are written with
 * distinct scores so each value can be traced. The builder is then handed a fresh PlayerModelMock
 * player. Results are checked on the returned player and on the stored one, to show that migrated
 * trackers were saved.
 */
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.Casefile;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.Casefile;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.ProgressTracker;
using Mythic.Repo.Api.Common.UnitTest.Mocks;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    public class PlayerBuilderTests
    {
        private readonly Library _library = new();
        private readonly IPlayerRepository _players;

        public PlayerBuilderTests()
        {
            _players = _library.Get<IPlayerRepository>();
        }

        /// <summary>
        /// Legacy tracker documents of the mock player, one in each tracker collection.
        /// </summary>
        private async Task AddLegacyTrackers(int cabScore, int casefileScore, int ccqScore)
        {
            var player = PlayerModelMock.PlayerId;
            // Each tracker document is keyed to the PlayerModelMock player id, the link the
            // builder is expected to follow.
            await _library.Get<ICabTrackerRepository>().Create(new TrackerInPlayer<CabTrackerContent> { PlayerId = player, Data = new() { TotalScore = cabScore } });
            await _library.Get<ICasefileTrackerRepository>().Create(new TrackerInPlayer<CasefileTrackerContent> { PlayerId = player, Data = new() { TotalScore = casefileScore } });
            await _library.Get<ICcqTrackerRepository>().Create(new TrackerInPlayer<CcqTrackerContent> { PlayerId = player, Data = new() { TotalScore = ccqScore } });
        }

        [Fact]
        public async Task MissingTrackersAreMovedIntoThePlayerAndSaved()
        {
            await _players.Create(PlayerModelMock.Player());
            await AddLegacyTrackers(5, 9, 7);

            var player = await _library.Get<IPlayerBuilder>().PopulateWithTrackers(PlayerModelMock.Player());

            // 5, 9 and 7 come from the CAB, case-file and CCQ collection documents in turn.
            Assert.Equal(5, player.Tracker.CabTracker!.Data.TotalScore);
            Assert.Equal(9, player.Tracker.CasefileTracker!.Data.TotalScore);
            Assert.Equal(7, player.Tracker.CcqTracker.Data.TotalScore);
            var stored = await _players.Get(PlayerModelMock.PlayerId);
            Assert.Equal(new[] { 5, 9, 7 }, new[] { stored.Tracker.CabTracker!.Data.TotalScore, stored.Tracker.CasefileTracker!.Data.TotalScore, stored.Tracker.CcqTracker.Data.TotalScore });
        }

        [Fact]
        public async Task OnlyAMissingTrackerIsMigrated()
        {
            // The stored player already has CCQ at 1 and case file at 2, but no CAB tracker.
            var stored = PlayerModelMock.Player();
            stored.Tracker.CcqTracker.Data = new() { TotalScore = 1 };
            stored.Tracker.CasefileTracker = new() { Data = new() { TotalScore = 2 } };
            await _players.Create(stored);
            await AddLegacyTrackers(5, 9, 7);
            var builder = _library.Get<IPlayerBuilder>();

            // The argument is a fresh PlayerModelMock player, yet 2 is expected rather than the
            // collection's 9: a tracker the stored player already holds is kept.
            Assert.Equal(2, (await builder.PopulateWithCasefileTracker(PlayerModelMock.Player())).Tracker.CasefileTracker!.Data.TotalScore);
            // Populating the case-file tracker must leave the stored player's CAB tracker
            // untouched.
            Assert.Null((await _players.Get(PlayerModelMock.PlayerId)).Tracker.CabTracker);

            var player = await builder.PopulateWithCabTracker(PlayerModelMock.Player());

            Assert.Equal(5, player.Tracker.CabTracker!.Data.TotalScore);
            var saved = await _players.Get(PlayerModelMock.PlayerId);
            // Only CAB took the collection's 5; the saved case file and CCQ keep 2 and 1.
            Assert.Equal(new[] { 5, 2, 1 }, new[] { saved.Tracker.CabTracker!.Data.TotalScore, saved.Tracker.CasefileTracker!.Data.TotalScore, saved.Tracker.CcqTracker.Data.TotalScore });
        }
    }
}
