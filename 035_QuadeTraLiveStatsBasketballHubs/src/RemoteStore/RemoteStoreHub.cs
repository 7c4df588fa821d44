/*
 * Exposes cloud backup operations to SignalR clients: querying a fixture's status in remote
 * storage, and importing a fixture so that this machine takes control of it. Each hub method first
 * checks that the active license allows cloud backup and then calls the remote data store service.
 * Hub failures pass through; any other exception is mapped to a hub failure with a localized
 * message. The view-model classes are the shapes sent to clients, with member names fixed by their
 * DataMember attributes.
 */
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR;
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.RemoteStore
{
  /// <summary>
  /// Metadata of a remote game as sent to clients; any member may be null.
  /// </summary>
  [DataContract]
  public class MetadataViewModel
  {
    [DataMember(Name = "statisticianName")]
    public string StatisticianName { get; set; }

    [DataMember(Name = "gameStartTimeUtc")]
    public DateTime? GameStartTimeUtc { get; set; }

    [DataMember(Name = "team1Name")]
    public string Team1Name { get; set; }

    [DataMember(Name = "team2Name")]
    public string Team2Name { get; set; }

    [DataMember(Name = "competitionName")]
    public string CompetitionName { get; set; }
  }

  /// <summary>
  /// Status of one fixture in remote storage, copied field by field from the service's game status.
  /// </summary>
  [DataContract]
  public class RemoteGameStatusViewModel
  {
    [DataMember(Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(Name = "isGameInProgress")]
    public bool IsGameInProgress { get; set; }

    [DataMember(Name = "isGameFinalized")]
    public bool IsGameFinalized { get; set; }

    [DataMember(Name = "isGameLocked")]
    public bool IsGameLocked { get; set; }

    [DataMember(Name = "isGameLockedByThisMachine")]
    public bool IsGameLockedByThisMachine { get; set; }

    [DataMember(Name = "gameExists")]
    public bool GameExists { get; set; }

    [DataMember(Name = "metadata")]
    public MetadataViewModel MetadataViewModel { get; set; }
  }

  /// <summary>
  /// Publishing progress of one fixture, filled from PublishStatusChanged events and pushed to
  /// clients by RemoteStoreHubBroadcaster.
  /// </summary>
  [DataContract]
  public class RemoteStorageStatusViewModel
  {
    [DataMember(Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(Name = "lastPublishedEventSequenceNo")]
    public int LastPublishedEventSequenceNo { get; set; }

    [DataMember(Name = "lastRegisteredEventSequenceNo")]
    public int LastRegisteredEventSequenceNo { get; set; }

    [DataMember(Name = "isFinalizedGamePublished")]
    public bool IsFinalizedGamePublished { get; set; }
  }

  public class RemoteStoreHub : Hub<IRemoteStoreHubClient>
  {
    private static readonly ILogger _logger = LoggerManager.GetLogger<RemoteStoreHub>();

    private readonly IRemoteDataStoreService _service;
    private readonly IGameDataManager _gameDataManager;
    private readonly ILicensingClient _licensingClient;

    public RemoteStoreHub(IRemoteDataStoreService service, IGameDataManager gameDataManager, ILicensingClient licensingClient)
    {
      _service = service;
      _gameDataManager = gameDataManager;
      _licensingClient = licensingClient;
    }

    public async Task<RemoteGameStatusViewModel> GetRemoteGameStatus(RequestMetadata requestMetadata, string gameId)
    {
      try
      {
        CheckIfCloudBackupIsAllowed();

        var gameStatus = await _service.GetGameStatus(gameId);

        // The metadata object is null in the result whenever the service reports no metadata, so
        // clients must handle its absence.
        var viewModel = new RemoteGameStatusViewModel()
        {
          FixtureId = gameStatus.FixtureId,
          IsGameFinalized = gameStatus.IsGameFinalized,
          IsGameInProgress = gameStatus.IsGameInProgress,
          GameExists = gameStatus.GameExists,
          IsGameLocked = gameStatus.IsGameLocked,
          IsGameLockedByThisMachine = gameStatus.IsGameLockedByThisMachine,
          MetadataViewModel = gameStatus.Metadata == null ? null : new MetadataViewModel
          {
            StatisticianName = gameStatus.Metadata?.StatisticianName,
            CompetitionName = gameStatus.Metadata?.CompetitionName,
            Team1Name = gameStatus.Metadata?.Team1Name,
            Team2Name = gameStatus.Metadata?.Team2Name,
            GameStartTimeUtc = gameStatus.Metadata?.GameStartTimeUtc
          },
        };

        return viewModel;
      }
      catch (HubException)
      {
        // HubExceptions are rethrown unchanged so that the catch below does not replace their
        // message.
        throw;
      }
      catch (Exception e)
      {
        // Every other failure is logged with the fixture id and replaced by a generic localized
        // message for the client.
        _logger.Error(e, "Error when getting remote game status for fixture id " + gameId);
        throw HubHelper.Failure(Resources.CannotGetRemoteGameStatus);
      }
    }

    public async Task ImportAndTakeOverControl(RequestMetadata requestMetadata, string gameId)
    {
      _logger.Notice("[Cloud Backup] Taking control of " + gameId);

      try
      {
        CheckIfCloudBackupIsAllowed();

        // With overwriteExistingGame false, any local copy of the fixture is kept. Control is
        // taken only after the import completes, and a failed import skips it.
        await _service.ImportFixture(gameId, overwriteExistingGame: false);

        await _service.TakeControl(gameId);
      }
      catch (HubException)
      {
        throw;
      }
      catch (Exception e)
      {
        _logger.Error(e, "Error importing game for cloud back up for fixture id " + gameId);
        throw HubHelper.Failure(Resources.CannotOpenGameForCloudBackup);
      }
    }

    /// <summary>
    /// Throws a hub failure with a localized message when the active license's AllowCloudBackup
    /// option is false. The license is looked up with identifyNow false.
    /// </summary>
    private void CheckIfCloudBackupIsAllowed()
    {
      var licenseDetails = _gameDataManager.GetActiveLicenseDetails(_licensingClient, identifyNow: false);

      if (licenseDetails.LicenseOptions.AllowCloudBackup == false)
      {
        throw HubHelper.Failure(Resources.ActiveLicenseDoesNotAllowCloudBackup);
      }
    }
  }
}
