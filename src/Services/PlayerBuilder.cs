/*
 * Fills a player's casefile, CAB and CCQ trackers from the player repository, and migrates them
 * when one is not stored on the player yet. Each Populate method loads the player with only one
 * tracker included, copies that tracker onto the player it was given and returns that same object.
 * When the stored tracker is absent, it calls MigrateAll. MigrateAll reloads the whole player,
 * fills in empty trackers and passes it through the three tracker-to-player migrators. Only the
 * tracker that was asked for is taken from the result.
 */
using Mythic.Repo.Api.Common.Interfaces.CAB;
using Mythic.Repo.Api.Common.Interfaces.Casefile;
using Mythic.Repo.Api.Common.Interfaces.CCQ;
using Mythic.Repo.Api.Common.Interfaces.Player;
using Mythic.Repo.Api.Common.Models.CABModel;
using Mythic.Repo.Api.Common.Models.Casefile;
using Mythic.Repo.Api.Common.Models.CCQ;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Migrations;
using Mythic.Core.Interfaces.Log;
using Mythic.Repo.Api.Common.Utils;

namespace Mythic.Repo.Api.Common.Services;

public class PlayerBuilder : IPlayerBuilder
{
    private readonly ICasefileTrackerRepository _casefileTrackerRepository;
    private readonly ICabTrackerRepository _cabTrackerRepository;
    private readonly ICcqTrackerRepository _ccqTrackerRepository;
    private readonly IPlayerRepository _playerRepository;
    private readonly ICoreLogger _logger;
    
    public PlayerBuilder(
        IPlayerRepository playerRepository,
        ICasefileTrackerRepository casefileTrackerRepository,
        ICabTrackerRepository cabTrackerRepository,
        ICcqTrackerRepository ccqTrackerRepository,
        ICoreLogger logger)
    {
        _casefileTrackerRepository = casefileTrackerRepository;
        _cabTrackerRepository = cabTrackerRepository;
        _ccqTrackerRepository = ccqTrackerRepository;
        _playerRepository = playerRepository;
        _logger = logger;
    }

    /// <summary>
    /// Reloads the player by id and runs it through the three migrators in a fixed order (CCQ, then
    /// CAB, then casefile), each taking the player returned by the one before.
    /// </summary>
    private async Task<PlayerModel> MigrateAll(string id)
    {
        // Expects the repository to return a player for this id; the null checks below start from
        // it.
        var player = await _playerRepository.Get(id);
        // Missing tracker containers are created empty before migrating, so each migrator receives
        // a player whose Tracker and its three sub-trackers are all non-null.
        if (player.Tracker == null) player.Tracker = new PlayerTracker();
        if (player.Tracker.CcqTracker == null) player.Tracker.CcqTracker = new CcqTracker();
        if (player.Tracker.CabTracker == null) player.Tracker.CabTracker = new CabTracker();
        if (player.Tracker.CasefileTracker == null) player.Tracker.CasefileTracker = new CasefileTracker();
        
        // ccq
        var migratorCcq = new MoveCcqTrackerToPlayer(_ccqTrackerRepository, _playerRepository);
        player = await migratorCcq.MigrateSingle(player);
        
        // cab
        var migratorCab = new MoveCabTrackerToPlayer(_cabTrackerRepository, _playerRepository);
        player = await migratorCab.MigrateSingle(player);
        
        // casefile
        var migratorCasefile = new MoveCasefileTrackerToPlayer(_casefileTrackerRepository, _playerRepository);
        player = await migratorCasefile.MigrateSingle(player);
        
        return player;
    }

    public async Task<PlayerModel> PopulateWithCasefileTracker(PlayerModel player)
    {
        // Loads the stored player with only the casefile tracker included, separate from the
        // player object passed in.
        var playerOnlyCasefileTracker = await _playerRepository.GetInclusion(player.Id, p => p.Tracker.CasefileTracker);
        // Ensures the caller's player has a Tracker to assign into, whatever the stored copy
        // holds.
        if (player.Tracker == null) player.Tracker = new PlayerTracker();
        // Any break in the stored chain (no player, no Tracker, or no casefile tracker) counts as
        // unmigrated and triggers the full migration.
        if (playerOnlyCasefileTracker == null || playerOnlyCasefileTracker.Tracker == null || playerOnlyCasefileTracker.Tracker.CasefileTracker == null)
        {
            var migratedPlayer = await MigrateAll(player.Id);
            // Only the casefile tracker is taken from the migrated player; the caller's other
            // trackers are left as they were.
            player.Tracker.CasefileTracker = migratedPlayer.Tracker.CasefileTracker;
        }
        else
        {
            // The null-forgiving operator is backed by the check above, which ruled out a null
            // Tracker on this branch.
            player.Tracker.CasefileTracker = playerOnlyCasefileTracker.Tracker!.CasefileTracker;
        }

        return player;
    }

    public async Task<PlayerModel> PopulateWithCabTracker(PlayerModel player)
    {
        // Same flow as the casefile version, applied to the CAB tracker.
        var playerOnlyCabTracker = await _playerRepository.GetInclusion(player.Id, p => p.Tracker.CabTracker);
        if (player.Tracker == null) player.Tracker = new PlayerTracker();
        if (playerOnlyCabTracker == null || playerOnlyCabTracker.Tracker == null || playerOnlyCabTracker.Tracker.CabTracker == null)
        {
            var migratedPlayer = await MigrateAll(player.Id);
            player.Tracker.CabTracker = migratedPlayer.Tracker.CabTracker;
        }
        else
        {
            player.Tracker.CabTracker = playerOnlyCabTracker.Tracker!.CabTracker;
        }
        
        return player;
    }

    public async Task<PlayerModel> PopulateWithCcqTracker(PlayerModel player)
    {
        // Same flow as the casefile version, applied to the CCQ tracker.
        var playerOnlyCcqTracker = await _playerRepository.GetInclusion(player.Id, p => p.Tracker.CcqTracker);
        if (player.Tracker == null) player.Tracker = new PlayerTracker();
        if (playerOnlyCcqTracker == null || playerOnlyCcqTracker.Tracker == null || playerOnlyCcqTracker.Tracker.CcqTracker == null)
        {
            var migratedPlayer = await MigrateAll(player.Id);
            player.Tracker.CcqTracker = migratedPlayer.Tracker.CcqTracker;
        }
        else
        {
            player.Tracker.CcqTracker = playerOnlyCcqTracker.Tracker!.CcqTracker;
        }

        return player;
    }

    /// <summary>
    /// Runs the CAB, casefile and CCQ steps in turn on one instance, each step adding its tracker
    /// to the object the previous step returned.
    /// </summary>
    public async Task<PlayerModel> PopulateWithTrackers(PlayerModel player)
    {
        // Each step reads the repository afresh, so whether a later step still needs MigrateAll
        // depends on what an earlier migration left stored.
        var playerCabTracker = await PopulateWithCabTracker(player);
        var playerCabCasefileTrackers = await PopulateWithCasefileTracker(playerCabTracker);
        var playerTrackers = await PopulateWithCcqTracker(playerCabCasefileTrackers);
        return playerTrackers;
    }
}
