/*
 * Handles post-game edits under a remote lock. Opening asks remote storage for the game with a
 * newly generated lock key and imports it with that key. Submitting publishes the exported local
 * game using the stored key, then notifies the live stream, drops the lock and closes the game.
 * The lock key on the local game record links the two calls, so Submit fails unless the game was
 * opened this way. Unlike the optimistic variant, an existing local copy blocks opening instead of
 * being replaced.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames.PostGameEditStrategies
{
    public class PessimisticPostGameEditsHandlingStrategy : PostGameEditsHandlingStrategyBase
    {
        private readonly GameManager gameManager;
        private readonly ExistingGamesReadModelAggregator existingGamesAggregator;
        private readonly ILiveStreamController liveStreamController;
        private readonly IRemoteGamesStorage remoteGamesStorage;
        private readonly IGameFileExporter gameFileExporter;
        private readonly IGameFileImporter gameFileImporter;

        public PessimisticPostGameEditsHandlingStrategy(ILicensingClient licenseClient,
                                                        IGameDataManager gameDataManager,
                                                        GameManager gameManager,
                                                        ExistingGamesReadModelAggregator existingGamesAggregator,
                                                        IRemoteGamesStorage remoteGamesStorage,
                                                        ILiveStreamController liveStreamController,
                                                        IGameFileExporter gameFileExporter,
                                                        IGameFileImporter gameFileImporter)
            : base(licenseClient, gameDataManager)
        {
            this.existingGamesAggregator = existingGamesAggregator;
            this.remoteGamesStorage = remoteGamesStorage;
            this.liveStreamController = liveStreamController;
            this.gameManager = gameManager;
            this.gameFileExporter = gameFileExporter;
            this.gameFileImporter = gameFileImporter;
        }

        public override async Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId)
        {
            CheckIfPostGameEditsAreAllowed();

            // Refusing instead of deleting keeps any local data for this fixture, which must be
            // removed before the game can be opened for edits.
            if (null != existingGamesAggregator.GetGame(fixtureId))
            {
                throw HubHelper.Failure(Resources.Game_is_already_exists_in_local_database);
            }

            // A new key is made for each open. The same value goes to the remote fetch and to the
            // import, and Submit later reads it back as RemoteGameLockKey.
            var lockId = Guid.NewGuid();
            var remoteGame = await remoteGamesStorage.GetGame(fixtureId, lockId);

            // A null result covers both a game that is missing and one already locked under
            // another key.
            if (null == remoteGame)
            {
                throw HubHelper.Failure(Resources.Game_is_not_present_in_remote_storage_or_is_already_taken_for_post_edits_by_someone_else);
            }

            gameFileImporter.ImportRemoteGame(remoteGame.GameData, lockId, remoteGame.LastFileModificationDateUtc);

            return new GameTransferResultViewModel { MatchState = remoteGame.GameData.Mode, FixtureId = fixtureId };
        }

        public override async Task SubmitPostGameEdits(string fixtureId)
        {
            CheckIfPostGameEditsAreAllowed();

            var localGame = existingGamesAggregator.GetGame(fixtureId);
            if (null == localGame)
            {
                throw HubHelper.Failure(string.Format(Resources.Game__0__is_not_found, fixtureId));
            }
            // Both conditions are needed: the game must come from remote storage and still hold a
            // lock key, otherwise reading Value below would throw.
            if (false == localGame.IsRemoteGame || false == localGame.RemoteGameLockKey.HasValue)
            {
                throw HubHelper.Failure(string.Format(Resources.Cannot_submit_post_game_edits_for__0___Game_is_not_opened_locked_for_post_game_edits, fixtureId));
            }

            // Blocks a concurrent submit that the live stream controller reports as running.
            if (liveStreamController.IsSubmitPostGameEditsInProgress)
            {
                throw HubHelper.Failure(string.Format(Resources.Cannot_submit_post_game_edits_for__0___Submitting_post_game_edits_is_currently_in_progress, fixtureId));
            }

            var currentGameFile = gameFileExporter.Export(fixtureId);
            // The lock key, not a timestamp, is passed along with the exported file.
            await remoteGamesStorage.PublishGame(currentGameFile, localGame.RemoteGameLockKey.Value);

            // The stream is notified only after a successful publish; if publishing fails, the
            // game remains open, the lock is kept and the stream is not sent the edits.
            liveStreamController.SubmitPostGameEdits(fixtureId);

            // The lock is released only after the publish and the stream notification have both
            // succeeded; an exception at either step leaves it in place.
            existingGamesAggregator.DropRemoteGameLock(fixtureId);

            gameManager.CloseGame(fixtureId);
        }
    }
}
