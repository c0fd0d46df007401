/*
 * Copies one player's tracker data out of a separate TrackerInPlayer collection into the matching
 * tracker on the player document. The abstract base holds the tracker repository and the player
 * repository. Each sealed subclass passes its typed tracker repository through the constructor and
 * uses TrackerOf to choose which tracker on the player receives the data. MigrateSingle looks up
 * the stored document by PlayerId only when that tracker has no Data, and it updates the player in
 * every case.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.Casefile;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.Casefile;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Common.Models.ProgressTracker;

namespace Mythic.Repo.Api.Migrations
{
    /// <summary>
    /// Moves a player's tracker from its legacy collection, where it is the TrackerInPlayer
    /// document with the player's id, into the player's own tracker, then saves the player. A
    /// tracker that already holds data is left as it is.
    /// </summary>
    public abstract class MoveTrackerToPlayer<TContent>
    {
        /// <summary>
        /// Holds the separate TrackerInPlayer documents of one content type, matched to a player by
        /// PlayerId.
        /// </summary>
        private readonly IBaseMongoRepository<TrackerInPlayer<TContent>> _trackerRepository;
        private readonly IPlayerRepository _playerRepository;

        protected MoveTrackerToPlayer(IBaseMongoRepository<TrackerInPlayer<TContent>> trackerRepository, IPlayerRepository playerRepository)
        {
            _trackerRepository = trackerRepository;
            _playerRepository = playerRepository;
        }

        /// <summary>
        /// The tracker of the player that the legacy data goes into.
        /// </summary>
        protected abstract Tracker<TContent> TrackerOf(PlayerModel player);

        public async Task<PlayerModel> MigrateSingle(PlayerModel player)
        {
            var tracker = TrackerOf(player);
            // Data that is already present wins, so running the migration again on a migrated
            // player makes no lookup and keeps the player's data.
            if (tracker.Data == null)
            {
                var legacy = await _trackerRepository.Get(t => t.PlayerId == player.Id);
                // When no stored document exists, Data stays null and the player is still written
                // back below.
                if (legacy != null) tracker.Data = legacy.Data;
            }

            // Update runs in every case, including when Data was already set or nothing was found.
            await _playerRepository.Update(player);
            return player;
        }
    }

    public sealed class MoveCcqTrackerToPlayer : MoveTrackerToPlayer<CcqTrackerContent>
    {
        public MoveCcqTrackerToPlayer(ICcqTrackerRepository trackerRepository, IPlayerRepository playerRepository) : base(trackerRepository, playerRepository)
        {
        }

        protected override Tracker<CcqTrackerContent> TrackerOf(PlayerModel player) => player.Tracker.CcqTracker;
    }

    public sealed class MoveCabTrackerToPlayer : MoveTrackerToPlayer<CabTrackerContent>
    {
        public MoveCabTrackerToPlayer(ICabTrackerRepository trackerRepository, IPlayerRepository playerRepository) : base(trackerRepository, playerRepository)
        {
        }

        /// <summary>
        /// Requires player.Tracker.CabTracker to be set; a null tracker makes the tracker.Data read
        /// in MigrateSingle throw NullReferenceException.
        /// </summary>
        protected override Tracker<CabTrackerContent> TrackerOf(PlayerModel player) => player.Tracker.CabTracker!;
    }

    public sealed class MoveCasefileTrackerToPlayer : MoveTrackerToPlayer<CasefileTrackerContent>
    {
        public MoveCasefileTrackerToPlayer(ICasefileTrackerRepository trackerRepository, IPlayerRepository playerRepository) : base(trackerRepository, playerRepository)
        {
        }

        /// <summary>
        /// Requires player.Tracker.CasefileTracker to be set; a null tracker makes the tracker.Data
        /// read in MigrateSingle throw NullReferenceException.
        /// </summary>
        protected override Tracker<CasefileTrackerContent> TrackerOf(PlayerModel player) => player.Tracker.CasefileTracker!;
    }
}
