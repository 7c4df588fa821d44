/*
 * Lets a finished fixture be edited after the game and then sent back. Opening imports the fixture
 * from the remote data store and marks it as a remote game in the existing-games read model.
 * Submitting pushes the edits to the remote store, then tells the live stream controller, then
 * closes the game locally. Both paths start with the same license check. Expected failures reach
 * the hub caller as localized failure messages.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNet.SignalR;
    using Extensions;
    using Infrastructure;
    using QuadeTra.LiveStats.Infrastructure.SignalR;
    using QuadeTra.LiveStats.InstantMessaging.Client;
    using QuadeTra.Logging;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
    using QuadeTra.LiveStats.DataWarehouse.LiveStream;
    using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
    using QuadeTra.LiveStats.Basketball.DataWarehouse;
    using QuadeTra.LiveStats.Basketball.Licensing;
    using QuadeTra.LiveStats.Basketball.LocalStorage;
    using QuadeTra.LiveStats.RemoteStorage.Exceptions;
    using GameNotFinalizedException = QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.GameNotFinalizedException;
    using GameNotFoundInRemoteStorageException = QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.GameNotFoundInRemoteStorageException;

    public class PostGameEditsService : IPostGameEditsService
    {
        /// <summary>
        /// Static, so one logger is shared by every instance of the service.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<PostGameEditsService>();

        private readonly GameManager gameManager;
        private readonly ILiveStreamController liveStreamController;
        private readonly ILicensingClient licenseClient;
        private readonly IGameDataManager gameDataManager;
        private readonly IRemoteDataStoreService remoteDataStoreService;
        private readonly ExistingGamesReadModelAggregator existingGamesReadModelAggregator;
        /// <summary>
        /// Sent with each remote submission so the store receives this machine's id along with the
        /// edits.
        /// </summary>
        private readonly string machineId;

        public PostGameEditsService(
            ILicensingClient licenseClient,
            IGameDataManager gameDataManager,
            GameManager gameManager,
            ILiveStreamController liveStreamController,
            string machineId,
            IRemoteDataStoreService remoteDataStoreService,
            ExistingGamesReadModelAggregator existingGamesReadModelAggregator)
        {
            this.liveStreamController = liveStreamController;
            this.gameManager = gameManager;
            this.licenseClient = licenseClient;
            this.gameDataManager = gameDataManager;
            this.machineId = machineId;
            this.remoteDataStoreService = remoteDataStoreService;
            this.existingGamesReadModelAggregator = existingGamesReadModelAggregator;
        }

        /// <summary>
        /// The read model is touched only after ImportFixture returns, so a failed import leaves
        /// the existing-games list as it was.
        /// </summary>
        public async Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId)
        {
            try
            {
                CheckIfPostGameEditsAreAllowed();
                Logger.Info($"Opening game {fixtureId} for post game edits");

                await this.remoteDataStoreService.ImportFixture(fixtureId, true);
                this.existingGamesReadModelAggregator.ResetGames();
                this.existingGamesReadModelAggregator.SetIsRemoteGame(fixtureId, true);
                Logger.Info($"Game {fixtureId} imported post game edits");

                // Always reports NotStarted, whatever state the imported game had in storage.
                return new GameTransferResultViewModel
                {
                    MatchState = MatchStateDto.NotStarted,
                    FixtureId = fixtureId
                };
            }
            catch (HubException)
            {
                // A HubException is rethrown unchanged. Without this clause, the catch-all below
                // would replace its message with the cloud-storage failure text.
                throw;
            }
            catch (GameNotFoundInRemoteStorageException e)
            {
                Logger.Info(e, $"Game with fixture id {fixtureId} was not found in remote storage");
                throw HubHelper.Failure(string.Format(Properties.Resources.CannotOpenPostGameEditsFor_0_GameNotFound, fixtureId));
            }
            catch (GameNotFinalizedException e)
            {
                Logger.Info(e, $"Game with fixture id {fixtureId} was not finalized in remote storage");
                throw HubHelper.Failure(string.Format(Properties.Resources.CannotOpenPostGameEditsFor_0_GameNotFinalized, fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Connection to Cloud Storage failed");
                // Any other exception ends up here, including ones that have nothing to do with
                // the network, and the caller sees only the generic cloud-storage message.
                throw HubHelper.Failure(Properties.Resources.ConnectionToCloudStorageFailed);
            }
         }

        /// <summary>
        /// This method has no try/catch, so exceptions from the remote submit reach the caller as
        /// raised and are not converted into hub failures.
        /// </summary>
        public async Task SubmitPostGameEdits(
            string fixtureId)
        {
            CheckIfPostGameEditsAreAllowed();
            // Rejects a second submission while the live stream controller reports that one is
            // already running.
            if (this.liveStreamController.IsSubmitPostGameEditsInProgress)
            {
                throw HubHelper.Failure(string.Format(Properties.Resources.Cannot_submit_post_game_edits_for__0___Submitting_post_game_edits_is_currently_in_progress, fixtureId));
            }

            Logger.Info($"Starting to submit post game edits for {fixtureId}");
            // Runs before the local steps. If it throws, the live stream controller is not told
            // and the game stays open.
            await this.remoteDataStoreService.SubmitPostGameEdits(fixtureId, this.machineId);
            Logger.Info($"Game {fixtureId} submitted events to remote data store after post-game editing");

            this.liveStreamController.SubmitPostGameEdits(fixtureId);
            // Closing comes last, after both the remote store and the live stream controller have
            // received the submission.
            this.gameManager.CloseGame(fixtureId);
        }

        /// <summary>
        /// Called first by both public methods, so nothing is imported or submitted unless the
        /// active license allows post-game edits.
        /// </summary>
        private void CheckIfPostGameEditsAreAllowed()
        {
            var licenseDetails = this.gameDataManager.GetActiveLicenseDetails(this.licenseClient, false);
            if (!licenseDetails.LicenseOptions.AllowPostGameEdits)
            {
                throw HubHelper.Failure(Properties.Resources.Active_license_does_not_allow_post_game_edits);
            }
        }
    }
}
