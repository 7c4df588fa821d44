/*
 * Opens finished games from remote storage for editing and submits the edits back, gated by the
 * active license. Both public methods first check the license's post-game edit option. Opening
 * imports the fixture over any local copy, resets the existing-games read model and marks the game
 * as remote. Remote storage failures during opening become hub failures with localized messages.
 * Submitting refuses to start while a previous submission is in progress, pushes the edits with
 * this machine's id to the remote data store, and only then hands the fixture to the live-stream
 * controller.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Exceptions;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.RemoteStorage.Exceptions;
using GameNotFinalizedException = QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.GameNotFinalizedException;
using GameNotFoundInRemoteStorageException = QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.GameNotFoundInRemoteStorageException;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR;
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits
{
  public class PostGameEditsService : IPostGameEditsService
  {
    private static readonly ILogger _logger = LoggerManager.GetLogger<PostGameEditsService>();

    private readonly ILiveStreamController _liveStreamController;
    private readonly ILicensingClient _licenseClient;
    private readonly IGameDataManager _gameDataManager;
    private readonly IRemoteDataStoreService _remoteDataStoreService;
    private readonly ExistingGamesReadModelAggregator _existingGamesReadModelAggregator;
    /// <summary>
    /// Identifies this machine to the remote data store when edits are submitted.
    /// </summary>
    private readonly string _machineId;

    public PostGameEditsService(ILicensingClient licenseClient,
      IGameDataManager gameDataManager,
      ILiveStreamController liveStreamController,
      string machineId,
      IRemoteDataStoreService remoteDataStoreService,
      ExistingGamesReadModelAggregator existingGamesReadModelAggregator)
    {
      _liveStreamController = liveStreamController;
      _licenseClient = licenseClient;
      _gameDataManager = gameDataManager;
      _machineId = machineId;
      _remoteDataStoreService = remoteDataStoreService;
      _existingGamesReadModelAggregator = existingGamesReadModelAggregator;
    }

    public async Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId)
    {
      try
      {
        CheckIfPostGameEditsAreAllowed();

        _logger.Info("Opening game " + fixtureId + " for post game edits");

        // With overwriteExistingGame true, any local copy of the fixture is replaced by the remote
        // one.
        await _remoteDataStoreService.ImportFixture(fixtureId, overwriteExistingGame: true);

        _existingGamesReadModelAggregator.ResetGames();
        _existingGamesReadModelAggregator.SetIsRemoteGame(fixtureId, true);

        _logger.Info("Game " + fixtureId + " imported post game edits");
        // The imported game is reported as NotStarted, whatever state it had remotely.
        var result = new GameTransferResultViewModel
        {
          MatchState = MatchStateDto.NotStarted,
          FixtureId = fixtureId
        };

        return result;
      }
      catch (HubException)
      {
        // HubExceptions are rethrown as they are; without this clause the final catch would
        // replace their message with the cloud storage failure.
        throw;
      }
      catch (GameNotFoundInRemoteStorageException e)
      {
        _logger.Info(e, $"Game with fixture id {fixtureId} was not found in remote storage");
        throw HubHelper.Failure(string.Format(Resources.CannotOpenPostGameEditsFor_0_GameNotFound, fixtureId));
      }
      catch (GameNotFinalizedException e)
      {
        _logger.Info(e, $"Game with fixture id {fixtureId} was not finalized in remote storage");
        throw HubHelper.Failure(string.Format(Resources.CannotOpenPostGameEditsFor_0_GameNotFinalized, fixtureId));
      }
      catch (Exception e)
      {
        // Any other exception is logged as an error and reported to the client as a cloud storage
        // connection failure, whatever its actual cause.
        _logger.Error(e, "Connection to Cloud Storage failed");
        throw HubHelper.Failure(Resources.ConnectionToCloudStorageFailed);
      }
    }

    public async Task SubmitPostGameEdits(string fixtureId)
    {
      CheckIfPostGameEditsAreAllowed();

      // Only one submission runs at a time: while the controller's flag is set, a second request
      // gets PostGameEditsAlreadyInProgressException.
      if (_liveStreamController.IsSubmitPostGameEditsInProgress)
      {
        throw new PostGameEditsAlreadyInProgressException();
      }

      _logger.Info("Starting to submit post game edits for " + fixtureId);

      // Edits reach the remote data store before the live-stream controller is told. If this await
      // throws, the controller step is skipped and the exception reaches the caller unwrapped,
      // since this method has no catch.
      await _remoteDataStoreService.SubmitPostGameEdits(fixtureId, _machineId);
      _logger.Info($"Game {fixtureId} submitted events to remote data store after post-game editing");

      _liveStreamController.SubmitPostGameEdits(fixtureId);
    }

    private void CheckIfPostGameEditsAreAllowed()
    {
      // The license is looked up with identifyNow false, and its AllowPostGameEdits option decides
      // whether editing may proceed.
      var licenseDetails = _gameDataManager.GetActiveLicenseDetails(_licenseClient, identifyNow: false);

      if (licenseDetails.LicenseOptions.AllowPostGameEdits == false)
      {
        throw new PostGameEditsNotAllowedByLicenseException();
      }
    }
  }
}
