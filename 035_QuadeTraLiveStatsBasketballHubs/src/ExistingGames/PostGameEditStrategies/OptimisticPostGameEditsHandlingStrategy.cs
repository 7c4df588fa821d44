/*
 * Handles post-game edits without a remote lock. Opening pulls the remote game and replaces any
 * local copy. Submitting exports the local game and publishes it with the remote file modification
 * time recorded at import or at the last submit. That timestamp, kept on the local game record, is
 * what links the two calls. Both methods check the active license first, and Submit refuses a
 * local game that is not flagged as remote.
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
    public class OptimisticPostGameEditsHandlingStrategy : PostGameEditsHandlingStrategyBase
    {
        private readonly GameManager gameManager;
        private readonly ExistingGamesReadModelAggregator existingGamesAggregator;
        private readonly ILiveStreamController liveStreamController;
        private readonly IRemoteGamesStorage remoteGamesStorage;
        private readonly IGameFileExporter gameFileExporter;
        private readonly IGameFileImporter gameFileImporter;

        public OptimisticPostGameEditsHandlingStrategy(ILicensingClient licenseClient,
                                                       IGameDataManager gameDataManager,
                                                       GameManager gameManager,
                                                       ExistingGamesReadModelAggregator existingGamesAggregator,
                                                       ILiveStreamController liveStreamController,
                                                       IRemoteGamesStorage remoteGamesStorage,
                                                       IGameFileExporter gameFileExporter,
                                                       IGameFileImporter gameFileImporter)
            : base(licenseClient, gameDataManager)
        {
            this.gameManager = gameManager;
            this.existingGamesAggregator = existingGamesAggregator;
            this.liveStreamController = liveStreamController;
            this.remoteGamesStorage = remoteGamesStorage;
            this.gameFileExporter = gameFileExporter;
            this.gameFileImporter = gameFileImporter;
        }

        /// <summary>
        /// Order matters here: the local copy is deleted only after the remote fetch succeeds, so a
        /// missing remote game leaves local data untouched. Returns the imported game's mode and
        /// the fixture id.
        /// </summary>
        public override async Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId)
        {
            CheckIfPostGameEditsAreAllowed();

            var remoteGame = await remoteGamesStorage.GetGame(fixtureId);

            if (null == remoteGame)
            {
                throw HubHelper.Failure(Resources.OptimisticPostGameEdidtsHandlingStrategy_OpenGameForPostGameEdits_Game_is_not_present_on_remote_store);
            }

            // An existing local game is discarded rather than rejected, so any unsubmitted local
            // changes for this fixture are replaced by the remote version.
            if (null != existingGamesAggregator.GetGame(fixtureId))
            {
                GameDataManager.DeleteGame(fixtureId);
            }

            // no lockId!!!
            gameFileImporter.ImportRemoteGame(remoteGame.GameData, Guid.Empty, remoteGame.LastFileModificationDateUtc);

            return new GameTransferResultViewModel {MatchState = remoteGame.GameData.Mode, FixtureId = fixtureId};
        }

        public override async Task SubmitPostGameEdits(string fixtureId)
        {
            CheckIfPostGameEditsAreAllowed();

            var localGame = existingGamesAggregator.GetGame(fixtureId);
            if (null == localGame)
            {
                throw HubHelper.Failure(string.Format(Resources.Game__0__is_not_found, fixtureId));
            }
            // Games created locally are refused; only games imported from remote storage can be
            // submitted.
            if (false == localGame.IsRemoteGame)
            {
                throw HubHelper.Failure(string.Format(Resources.Cannot_submit_post_game_edits_for__0___Game_is_not_opened_locked_for_post_game_edits, fixtureId));
            }

            // Rejects a second submit while the live stream controller reports that one is already
            // running.
            if (liveStreamController.IsSubmitPostGameEditsInProgress)
            {
                throw HubHelper.Failure(string.Format(Resources.Cannot_submit_post_game_edits_for__0___Submitting_post_game_edits_is_currently_in_progress, fixtureId));
            }

            var currentGameFile = gameFileExporter.Export(fixtureId);
            // If the local record has no timestamp, GetValueOrDefault passes DateTime.MinValue.
            await remoteGamesStorage.PublishGame(currentGameFile, localGame.RemoteGameFileLastModificationTimeStampUtc.GetValueOrDefault());
            // Re-reading the remote date after publishing keeps the stored timestamp in step with
            // the file just written, so a later submit passes the new value. If PublishGame
            // throws, nothing after it runs and the record is unchanged.
            localGame.RemoteGameFileLastModificationTimeStampUtc = await remoteGamesStorage.GetLastModifiedDate(fixtureId);
            GameDataManager.StoreGame(localGame);

            // The stream is told and the game is closed only after publishing and storing have
            // finished.
            liveStreamController.SubmitPostGameEdits(fixtureId);
            gameManager.CloseGame(fixtureId);
        }
    }
}
