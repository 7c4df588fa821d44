/*
 * Moves fixtures between the local game store and the remote data store in both directions. Import
 * calls fetch the remote fixture and check it. When the remote copy is newer or has more events,
 * they replace the local game and its events, then pull fixture data, files and prematch data
 * through virtual hooks that subclasses fill in. SubmitPostGameEdit goes the other way: it creates
 * the whole game remotely when it is missing, or appends only the events past the remote count
 * under a lock, then records the remote update time locally for the next submission's check.
 * Import and submit raise ConnectionStateChanged as Connected at the start and Disconnected at the
 * end or on failure, and PublishStatusChanged reports how far publishing has got.
 */
using System.Net.Http;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Exceptions;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Properties;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

/// <summary>
///     Encapsulates the logic for handling interactions with the Remote Data Store.
/// </summary>
public class RemoteDataStoreFixtureService : IRemoteFixtureService, INotifyPublishStatusChanged, IGameLifecycleRemoteDataStoreTracker
{
    /// <summary>
    /// Raised with the last published and last registered sequence numbers while edits are
    /// submitted; exceptions thrown by subscribers are caught and logged in
    /// RaisePublishStatusChanged.
    /// </summary>
    public event EventHandler<PublishStatusChangedEventArgs>? PublishStatusChanged;
    /// <summary>
    /// Raised with Connected when an import or submit starts and Disconnected when it ends,
    /// carrying an error type and message when it ends through an exception.
    /// </summary>
    public event EventHandler<ConnectionStateChangedEventArgs>? ConnectionStateChanged;

    private readonly IMachineIdProvider _machineIdProvider;
    /// <summary>
    /// Every remote call goes through this client. GetFixture may return null or a response with a
    /// null Fixture, and the callers here treat both as a missing fixture.
    /// </summary>
    private readonly IResilientRemoteDataStoreClient _remoteDataStoreClient;
    private readonly IEventStore _eventStore;
    private readonly IEventDataMapper _eventDataMapper;
    /// <summary>
    /// Protected, like LocalGameRepository, so overrides of the virtual hooks can log and read or
    /// write local games.
    /// </summary>
    protected readonly ILogger<RemoteDataStoreFixtureService> Logger;
    protected readonly ILocalGameRepository LocalGameRepository;

    public RemoteDataStoreFixtureService(ILogger<RemoteDataStoreFixtureService> logger,
        IMachineIdProvider machineIdProvider,
        IResilientRemoteDataStoreClient remoteDataStoreClient,
        ILocalGameRepository localGameRepository,
        IEventStore eventStore,
        IEventDataMapper eventDataMapper)
    {
        Logger = logger;
        _machineIdProvider = machineIdProvider;
        _remoteDataStoreClient = remoteDataStoreClient;
        LocalGameRepository = localGameRepository;
        _eventStore = eventStore;
        _eventDataMapper = eventDataMapper;
    }

    /// <summary>
    /// Uses the stream key the remote fixture reports, falling back to fixtureId when it reports
    /// none; the overload below takes the stream key from the caller and otherwise behaves the
    /// same. Every exception is rethrown after a Disconnected event with a matching error type.
    /// </summary>
    public async Task ImportFixture(string fixtureId, ImportFixtureSettings settings, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            Logger.LogInformation("[{fixtureId}] Importing fixture from remote store.", fixtureId);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);

            // Get fixture data from RDS
            var getFixtureResponse = await GetFixture(fixtureId, correlationId, cancellationToken);

            // If fixture not found and we allow failure, we skip import
            if (getFixtureResponse?.Fixture == null && settings.SucceedIfGameNotFound)
            {
                Logger.LogInformation("[{fixtureId}] Skipping game import from RDS as it does not exist.", fixtureId);
                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
                return;
            }

            Validations.ValidateGameExists(fixtureId, getFixtureResponse?.Fixture);

            // If fixture exists, but also it's not finalized and we configured to validate the finalization, we can't import
            // This is used for LPP where we only want to import fully finalized games.
            if (settings.ValidateFinalizationBeforeImport)
            {
                Validations.ValidateGameIsFinalized(fixtureId, getFixtureResponse!.Fixture);
            }

            // Example: a response with a null StreamKey for fixture abc imports with stream key
            // abc.
            var streamKey = getFixtureResponse.StreamKey ?? fixtureId;
            await ImportFixtureAsync(getFixtureResponse.Fixture!, streamKey, settings, correlationId, cancellationToken);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
        }
        catch (GameNotFoundInRemoteStorageException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Fixture was not found in remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.NotFound, Resource.Error_NotFound);
            throw;
        }
        catch (GameNotFinalizedException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Fixture was not finalized in remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.NotFinalized, Resource.Error_NotFinalized);
            throw;
        }
        catch (DataMisalignedException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Error while importing, data misaligned.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.SequenceMisaligned, Resource.Error_SequenceMisaligned);
            throw;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "[{fixtureId}] Error while importing fixture from remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.Unknown, Resource.Error_Unknown);
            throw;
        }
    }

    /// <summary>
    /// ImportAndTakeOverControl uses this overload.
    /// </summary>
    public async Task ImportFixture(string fixtureId, string streamKey, ImportFixtureSettings settings, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            Logger.LogInformation("[{fixtureId}] Importing fixture from remote store.", fixtureId);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);

            // Get fixture data from RDS
            var getFixtureResponse = await GetFixture(fixtureId, correlationId, cancellationToken);

            // If fixture not found and we allow failure, we skip import
            if (getFixtureResponse?.Fixture == null && settings.SucceedIfGameNotFound)
            {
                Logger.LogInformation("[{fixtureId}] Skipping game import from RDS as it does not exist.", fixtureId);
                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
                return;
            }

            Validations.ValidateGameExists(fixtureId, getFixtureResponse?.Fixture);

            // If fixture exists, but also it's not finalized and we configured to validate the finalization, we can't import
            // This is used for LPP where we only want to import fully finalized games.
            if (settings.ValidateFinalizationBeforeImport)
            {
                Validations.ValidateGameIsFinalized(fixtureId, getFixtureResponse!.Fixture);
            }

            // The caller's stream key is used even when the remote fixture reports one of its own.
            await ImportFixtureAsync(getFixtureResponse.Fixture!, streamKey, settings, correlationId, cancellationToken);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
        }
        catch (GameNotFoundInRemoteStorageException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Fixture was not found in remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.NotFound, Resource.Error_NotFound);
            throw;
        }
        catch (GameNotFinalizedException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Fixture was not finalized in remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.NotFinalized, Resource.Error_NotFinalized);
            throw;
        }
        catch (DataMisalignedException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Error while importing, data misaligned.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.SequenceMisaligned, Resource.Error_SequenceMisaligned);
            throw;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "[{fixtureId}] Error while importing fixture from remote storage.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.Unknown, Resource.Error_Unknown);
            throw;
        }
    }

    /// <summary>
    /// LocalGameRepository.Get and Load run before Connected is raised, so a failure there still
    /// reaches the catch blocks and raises Disconnected with an error type.
    /// </summary>
    public async Task SubmitPostGameEdit(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            Logger.LogInformation("[{fixtureId}] Starting submit post game edit.", fixtureId);

            var localGame = LocalGameRepository.Get(fixtureId);
            var localEvents = _eventStore.Load(fixtureId);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);
            // First progress report: nothing published yet out of all local events, for example 0
            // of 120.
            RaisePublishStatusChanged(fixtureId, 0, localEvents.Length);

            // Fetch the current state of the fixture to submit edits from
            var getFixtureResponse = await GetFixture(fixtureId, correlationId, cancellationToken);

            // If fixture not found, we create a new game and submit the whole fixture
            if (getFixtureResponse?.Fixture == null)
            {
                Logger.LogInformation("[{fixtureId}] Creating new game in RDS as it does not exist.", fixtureId);
                await CreateNewGame(fixtureId, localGame.StreamKey, localEvents, correlationId, cancellationToken);
            }
            else
            {
                Logger.LogInformation("[{fixtureId}] Publishing new events to RDS.", fixtureId);

                var remoteFixture = getFixtureResponse.Fixture!;

                // Validation to confirm the local file submitted matches what exists remotely
                Validations.ValidateFixtureUpdatedTime(localGame, remoteFixture!);
                Validations.ValidateEventsCount(localEvents, remoteFixture!);

                // Reports what the remote already holds before the remaining events are sent, for
                // example 100 of 120.
                RaisePublishStatusChanged(fixtureId, remoteFixture.EventCount, localEvents.Length);

                // Now we submit the new events
                await PublishNewEvents(localEvents, remoteFixture!, correlationId, cancellationToken);
            }

            // When an edit is submitted we update the local copy updated date
            await UpdateLocalGameRemoteUpdatedTime(fixtureId, localGame, correlationId, cancellationToken);

            // Disconnected is raised only after the local copy has stored the remote update time,
            // so subscribers see the end of the whole submit.
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
            Logger.LogInformation("[{fixtureId}] Post game edit finished.", fixtureId);
        }
        catch (GameNotFoundInRemoteStorageException ex)
        {
            // Logged as an error here, while the import path logs the same exception type at
            // information level.
            Logger.LogError(ex, "[{fixtureId}] Error while submitting post game edits, fixture not found.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.NotFound, Resource.Error_NotFound);
            throw;
        }
        catch (DataMismatchException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Error while submitting post game edits, data mismatching.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.DataMismatch, Resource.Error_DataMismatch);
            throw;
        }
        catch (DataMisalignedException ex)
        {
            Logger.LogInformation(ex, "[{fixtureId}] Error while submitting post game edits, data misaligned.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.SequenceMisaligned, Resource.Error_SequenceMisaligned);
            throw;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "[{fixtureId}] Error while submitting post game edits.", fixtureId);
            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected, ErrorType.Unknown, Resource.Error_Unknown);
            throw;
        }
    }

    /// <summary>
    /// Unlike the private GetFixture helper, this request carries the machine id as lock key, so
    /// the response's IsFixtureLockedByGivenKey refers to this machine. It raises no connection
    /// events and lets client exceptions propagate.
    /// </summary>
    public async Task<FixtureStatus> GetFixtureStatus(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("[{fixtureId}] Starting get status for fixture.", fixtureId);

        var request = new GetFixtureRequest {FixtureId = fixtureId, LockKey = _machineIdProvider.GetMachineId()};
        var response = await _remoteDataStoreClient.GetFixture(request, correlationId, cancellationToken);

        if (response?.Fixture == null)
        {
            // A null response or fixture gives Exists false and leaves the other status fields
            // unset.
            return new FixtureStatus {FixtureId = fixtureId, Exists = false};
        }

        return new FixtureStatus
        {
            FixtureId = fixtureId,
            Exists = true,
            IsFinalized = response.Fixture.IsGameFinalized,
            IsLocked = response.Fixture.IsFixtureLocked,
            IsLockedByThisMachine = response.Fixture.IsFixtureLockedByGivenKey,
            Metadata = response.Fixture.Metadata,
            LastUpdatedTimeUtc = response.Fixture.LastUpdatedTimeUtc
        };
    }

    /// <summary>
    /// Force is passed through as given; ImportAndTakeOverControl sends true. Exceptions from the
    /// client propagate unchanged.
    /// </summary>
    public async Task LockFixture(string fixtureId, bool isForced, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("[{fixtureId}] Starting lock for fixture.", fixtureId);

        var lockRequest = new LockRequest {FixtureId = fixtureId, Force = isForced, LockKey = _machineIdProvider.GetMachineId()};
        await _remoteDataStoreClient.Lock(lockRequest, correlationId, cancellationToken);

        Logger.LogInformation("[{fixtureId}] Lock for fixture finished.", fixtureId);
    }

    public async Task<bool> CanImportAndTakeOverControl(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("[{fixtureId}] Getting remote status for fixture.", fixtureId);

        var fixtureStatus = await GetFixtureStatus(fixtureId, correlationId, cancellationToken);
        // Takeover is allowed only for a fixture that exists, is locked by another machine and is
        // not finalized. Example: Exists true, IsLocked true, IsLockedByThisMachine false and
        // IsFinalized false gives true; an unlocked fixture gives false, and so does any finalized
        // one.
        var canTakeOver = fixtureStatus.Exists && fixtureStatus.IsLocked && !fixtureStatus.IsLockedByThisMachine && !fixtureStatus.IsFinalized;

        Logger.LogInformation(
            "[{fixtureId}] Checking if fixture can be taken over. CanTakeOver: {canTakeOver} - Exists: {exists} - IsLocked: {isLocked} - IsLockedByThisMachine: {isLockedByThisMachine} - IsFinalized: {isFinalized}",
            fixtureId, canTakeOver, fixtureStatus.Exists, fixtureStatus.IsLocked, fixtureStatus.IsLockedByThisMachine, fixtureStatus.IsFinalized);

        return canTakeOver;
    }

    public async Task ImportAndTakeOverControl(string fixtureId, string streamKey, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("[{fixtureId}] Starting take over for game.", fixtureId);

        // Only IsGameTakeover is set and the other settings keep their defaults. The flag reaches
        // the stored LocalGame through CreateLocalGame when events are re-imported.
        var importSettings = new ImportFixtureSettings {IsGameTakeover = true};

        // The forced lock runs first, so if it throws, no import happens.
        await LockFixture(fixtureId, true, correlationId, cancellationToken);
        await ImportFixture(fixtureId, streamKey, importSettings, correlationId, cancellationToken);

        Logger.LogInformation("[{fixtureId}] Take over for game finished", fixtureId);
    }

    #region Fixture Monitor

    /// <summary>
    /// Adapts GetFixtureStatus to the lifecycle tracker's result type field by field; the context's
    /// correlation id is passed in its string form.
    /// </summary>
    public async Task<GameLockStatusResult> CheckGameStatusAsync(GameLifecycleContext context, CancellationToken cancellationToken)
    {
        var fixtureStatus = await GetFixtureStatus(context.FixtureId, context.CorrelationId.ToString(), cancellationToken);

        return new GameLockStatusResult
        {
            Exists = fixtureStatus.Exists,
            IsFinalized = fixtureStatus.IsFinalized,
            LastUpdatedTimeUtc = fixtureStatus.LastUpdatedTimeUtc,
            Locked = fixtureStatus.IsLocked,
            LockedByThisMachine = fixtureStatus.IsLockedByThisMachine
        };
    }

    #endregion

    #region Virtual Methods

    //Intended to create all the required events LPP has, such as actions for the parser and logs
    protected virtual Task<LocalGame> CreateLocalGame(IReadOnlyCollection<Event> events, FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings)
    {
        // With no events the local update time falls back to the current UTC time; otherwise it is
        // the last event's time. Overrides must return the game that ImportEventStorage stores in
        // place of the old one.
        var lastEvent = events.LastOrDefault();
        // GameKind Remote and the import flags are copied from the settings so the stored game
        // records how it was obtained.
        var localGame = new LocalGame
        {
            FixtureId = remoteFixture.FixtureId,
            LastUpdatedAtUtc = lastEvent?.UtcEventTime ?? DateTime.UtcNow,
            RemoteGameLastUpdatedAtUtc = remoteFixture.LastUpdatedTimeUtc,
            StreamKey = streamKey,
            GameKind = GameKind.Remote,
            IsGameTakeover = settings.IsGameTakeover,
            IsPostGameEdit = settings.IsPostGameEdit,
            IsReStreaming = settings.IsReStreaming
        };
        return Task.FromResult(localGame);
    }

    //Intended to store data required for the fixture LPP receives from RDS.
    protected virtual void StoreFixtureData(string fixtureId, GetFixtureDataResponse? fixtureData)
    {
    }

    //Intended to store the files (not events) LPP has, such as logs
    protected virtual void StoreFixtureFiles(string fixtureId, List<FileDto>? files)
    {
    }

    //Intended to update the metadata before submitting to RDS. Metadata is a string meant to contain arbitrary data.
    protected virtual string? UpdateFixtureMetadata(string fixtureId, string? metadata)
    {
        // The default returns the remote metadata unchanged, so PublishNewEvents sends it back as
        // it was read.
        return metadata;
    }

    protected virtual string? GetMetadata(string fixtureId)
    {
        // Null by default, so CreateNewGame creates the fixture without metadata.
        return null;
    }

    protected virtual string? GetFixtureData(string fixtureId)
    {
        // Null by default, which makes CreateNewGame skip the SaveFixtureData call.
        return null;
    }

    protected virtual Task ImportPrematchData(string fixtureId, string? correlationId, CancellationToken cancellationToken)
    {
        // A no-op by default; ImportFixtureAsync awaits it as the last import step, after data and
        // files.
        return Task.CompletedTask;
    }

    #endregion

    #region Utility

    protected T? GetMetadata<T>(FixtureDto fixture) where T : class
    {
        // A null fixture or empty metadata yields null without calling the deserializer.
        if (!string.IsNullOrEmpty(fixture?.Metadata))
        {
            return RemoteDataStoreSerializer.Deserialize<T?>(fixture.Metadata);
        }

        return default;
    }

    protected T? GetFixtureData<T>(GetFixtureDataResponse? fixtureData) where T : class
    {
        // A null response or empty Data yields null without calling the deserializer.
        if (!string.IsNullOrEmpty(fixtureData?.Data))
        {
            return RemoteDataStoreSerializer.Deserialize<T?>(fixtureData.Data);
        }

        return default;
    }

    protected async Task<string?> GetFile(List<FileDto> files, string fileId)
    {
        try
        {
            // Matches on the exact FileId; an unknown id returns null without any request.
            var file = files.FirstOrDefault(f => f.FileId == fileId);

            if (file == null)
            {
                return null;
            }

            // Downloads the file from its URL and returns the body as text.
            var client = new HttpClient();
            var response = await client.GetAsync(new Uri(file.Url));

            // A non-success status throws here and lands in the catch. Callers therefore see null
            // alike for an unknown id, a failed download and a bad status.
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error getting fixture file {fileId}.", fileId);
            return null;
        }
    }

    #endregion

    /// <summary>
    /// Re-imports events only when the remote copy is ahead. Fixture data, files and prematch data
    /// are fetched on every import either way.
    /// </summary>
    private async Task ImportFixtureAsync(FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings, string? correlationId, CancellationToken cancellationToken)
    {
        var fixtureId = remoteFixture.FixtureId;
        var localGame = LocalGameRepository.Get(fixtureId);
        var localEvents = _eventStore.Load(fixtureId);

        // if time updated is bigger or eventCount is bigger
        var isStaleTime = remoteFixture.LastUpdatedTimeUtc > ( localGame?.RemoteGameLastUpdatedAtUtc ?? DateTime.MinValue );
        // With no local game the comparison time is DateTime.MinValue, so any remote timestamp
        // counts as newer. Example: 120 remote events against 100 local ones triggers an import
        // even when the timestamps match.
        var hasGreaterEventCount = remoteFixture.EventCount > localEvents.Length;
        if (isStaleTime || hasGreaterEventCount)
        {
            await ImportEventStorage(remoteFixture, streamKey, settings, correlationId, cancellationToken);
        }

        await ImportFixtureData(fixtureId, correlationId, cancellationToken);
        await ImportFixtureFiles(fixtureId, correlationId, cancellationToken);

        await ImportPrematchData(fixtureId, correlationId, cancellationToken);

        Logger.LogInformation("[{fixtureId}] Fixture imported from remote store.", fixtureId);
    }

    /// <summary>
    /// Requests one batch from offset 0 with a limit of 3000 events and maps it to local events.
    /// </summary>
    private async Task ImportEventStorage(FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings, string? correlationId, CancellationToken cancellationToken)
    {
        // Get all events from RDS
        var getEventsBatchRequest = new GetEventsBatchRequest {FixtureId = remoteFixture.FixtureId, Offset = 0, Limit = 3000};
        var getEventResponse = await _remoteDataStoreClient.GetEventsBatch(getEventsBatchRequest, correlationId, cancellationToken);

        // Map the stored events to local EventDataContracts
        var localEvents = _eventDataMapper.MapEventDto(getEventResponse.Events);

        // Validation runs before anything local is deleted, so a validation exception leaves the
        // existing local game and events in place.
        Validations.ValidateEventsSequence(remoteFixture.FixtureId, localEvents);

        // All of the handling required to store the game locally
        var localGame = await CreateLocalGame(localEvents, remoteFixture, streamKey, settings);
        // The local game and its events are deleted and rewritten rather than merged, so the local
        // copy ends up matching the fetched batch.
        LocalGameRepository.Delete(remoteFixture.FixtureId);
        LocalGameRepository.Store(localGame);
        _eventStore.Delete(remoteFixture.FixtureId);
        _eventStore.Load(remoteFixture.FixtureId);
        _eventStore.Store(remoteFixture.FixtureId, localEvents.ToArray());
    }

    /// <summary>
    /// The virtual StoreFixtureData receives the response as returned, which may be null.
    /// </summary>
    private async Task ImportFixtureData(string fixtureId, string? correlationId, CancellationToken cancellationToken)
    {
        // Import fixture data
        var fixtureDataResponse = await _remoteDataStoreClient.GetFixtureData(new FixtureRequest {FixtureId = fixtureId}, correlationId, cancellationToken);

        // Store the fixture data
        StoreFixtureData(fixtureId, fixtureDataResponse);
    }

    /// <summary>
    /// The response is dereferenced for Files, so the client has to return a response here; Files
    /// itself may still be null when passed to the hook.
    /// </summary>
    private async Task ImportFixtureFiles(string fixtureId, string? correlationId, CancellationToken cancellationToken)
    {
        // Import fixture files
        var fixtureFilesResponse = await _remoteDataStoreClient.GetFixtureFiles(new FixtureRequest {FixtureId = fixtureId}, correlationId, cancellationToken);

        // Store the fixture files
        StoreFixtureFiles(fixtureId, fixtureFilesResponse.Files);
    }

    //Helper method to get the fixture from RDS
    private async Task<GetFixtureResponse?> GetFixture(string fixtureId, string? correlationId, CancellationToken cancellationToken)
    {
        // No lock key is sent, unlike in GetFixtureStatus.
        var request = new GetFixtureRequest {FixtureId = fixtureId};
        var response = await _remoteDataStoreClient.GetFixture(request, correlationId, cancellationToken);
        return response;
    }

    //Submits the events and updates metadata in remote storage using lock and unlock
    private async Task PublishNewEvents(IReadOnlyCollection<Event> localEvents,
        FixtureDto remoteFixture,
        string? correlationId,
        CancellationToken cancellationToken)
    {
        // Return if there are no new events to submit.
        if (localEvents.Count == remoteFixture.EventCount)
        {
            // Equal counts return before any lock is taken, so nothing is sent and no progress
            // event is raised.
            Logger.LogInformation(" [{fixtureId}] Submittable fixture has the same events count locally and remotely. No publish.", remoteFixture.FixtureId);
            return;
        }

        // We get the current key to lock the submission of the fixture
        var lockKey = _machineIdProvider.GetMachineId();

        // Get the events local events that do not exist in the remote storage
        var eventsToSubmit = localEvents.Skip(remoteFixture.EventCount).ToArray();

        // Lock the fixture
        // We lock the remote storage to avoid dataMisaligned or other concurrency problems
        var lockRequest = new LockRequest {FixtureId = remoteFixture.FixtureId, LockKey = lockKey};
        // Example: 120 local and 100 remote events send the last 20, relying on the first 100
        // local events matching the remote ones. The same machine id is used as the key for the
        // lock, the append, the metadata update and the unlock.
        await _remoteDataStoreClient.Lock(lockRequest, correlationId, cancellationToken);

        // The finally block unlocks even when the append or the metadata update throws; the
        // exception then continues on to SubmitPostGameEdit's catch blocks.
        try
        {
            // Append events to remote storage
            var appendEventsRequest = _eventDataMapper.GetAppendEventRequest(remoteFixture.FixtureId, eventsToSubmit, lockKey);
            await _remoteDataStoreClient.AppendEvents(appendEventsRequest, correlationId, cancellationToken);

            // Update fixture metadata, allows you to set keep the state of the game updated in RDS.
            var appendMetadataRequest = new UpdateFixtureRequest
            {
                FixtureId = remoteFixture.FixtureId,
                LockKey = lockKey,
                Metadata = UpdateFixtureMetadata(remoteFixture.FixtureId, remoteFixture.Metadata)
            };
            await _remoteDataStoreClient.UpdateFixtureMetadata(appendMetadataRequest, correlationId, cancellationToken);
        }
        finally
        {
            // Unlock fixture, also when append or metadata update fails.
            var unlockRequest = new LockedFixtureRequest {FixtureId = remoteFixture.FixtureId, LockKey = lockKey};
            await _remoteDataStoreClient.Unlock(unlockRequest, correlationId, cancellationToken);
        }

        // Reached only after the unlock succeeds. It reports the sequence number of the last event
        // sent against the local event count.
        RaisePublishStatusChanged(remoteFixture.FixtureId, eventsToSubmit.Last().SequenceNo, localEvents.Count);
    }

    //Submits the full game to RDS
    private async Task CreateNewGame(string fixtureId, string streamKey, IReadOnlyCollection<Event> localEvents, string? correlationId, CancellationToken cancellationToken)
    {
        // The fixture is created with this machine's lock key; then data is saved, and the fixture
        // is locked, appended to and finalized, all with that same key.
        var lockKey = _machineIdProvider.GetMachineId();

        //Create the fixture in RDS
        await _remoteDataStoreClient.CreateFixture(new CreateFixtureRequest {FixtureId = fixtureId, LockKey = lockKey, Metadata = GetMetadata(fixtureId), StreamKey = streamKey},
            correlationId,
            cancellationToken);

        //Create fixture data in RDS
        var fixtureData = GetFixtureData(fixtureId);
        if (fixtureData != null)
        {
            await _remoteDataStoreClient.SaveFixtureData(new SaveFixtureDataRequest {FixtureId = fixtureId, LockKey = lockKey, Data = fixtureData}, correlationId, cancellationToken);
        }

        // Lock the fixture
        var lockRequest = new LockRequest {FixtureId = fixtureId, LockKey = lockKey};
        await _remoteDataStoreClient.Lock(lockRequest, correlationId, cancellationToken);

        // Store all events and set the game as finalized
        var eventResponse = _eventDataMapper.GetAppendEventRequest(fixtureId, localEvents, lockKey);
        await _remoteDataStoreClient.AppendEvents(eventResponse, correlationId, cancellationToken);

        // Requires at least one local event, because Last throws on an empty collection. The last
        // event's SequenceNo is sent as the finalized EventCount: for example, a last SequenceNo
        // of 120 finalizes with EventCount 120.
        var lastEvent = localEvents.Last();
        var finalizeGameRequest = new FinalizeGameRequest {FixtureId = fixtureId, EventCount = lastEvent.SequenceNo, LockKey = lockKey};
        await _remoteDataStoreClient.FinalizeGame(finalizeGameRequest, correlationId, cancellationToken);

        // Both progress values are the last sequence number, which marks the publish as complete.
        RaisePublishStatusChanged(fixtureId, lastEvent.SequenceNo, lastEvent.SequenceNo);
    }

    //sets the last RemoteGameLastUpdatedAtUtc so next time we submit we can confirm nothing has changed since the last submission
    private async Task UpdateLocalGameRemoteUpdatedTime(string fixtureId, LocalGame localGame, string? correlationId, CancellationToken cancellationToken)
    {
        // Re-reads the fixture after the edit so the stored time is the remote's own post-edit
        // timestamp, which ValidateFixtureUpdatedTime compares on the next submission.
        var getFixtureResponse = await GetFixture(fixtureId, correlationId, cancellationToken);

        Validations.ValidateGameExists(fixtureId, getFixtureResponse?.Fixture);

        //update and save LastUpdatedAtUtc
        var remoteTimestamp = getFixtureResponse!.Fixture.LastUpdatedTimeUtc.ToUniversalTime();
        // ToUniversalTime leaves a Utc-kind value unchanged and treats Local or Unspecified kinds
        // as local time to convert.
        localGame.RemoteGameLastUpdatedAtUtc = remoteTimestamp;
        LocalGameRepository.Store(localGame);
    }

    private void RaisePublishStatusChanged(string fixtureId, int lastPublishedEventSequenceNo, int lastRegisteredEventSequenceNo)
    {
        try
        {
            // Handlers run inside try, so a throwing subscriber is logged instead of failing the
            // import or publish, though the throw stops any later handlers in the invocation list.
            // The last argument is true on every call.
            PublishStatusChanged?.Invoke(this, new PublishStatusChangedEventArgs(fixtureId, lastPublishedEventSequenceNo, lastRegisteredEventSequenceNo, true));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error when handling {event}", nameof(PublishStatusChanged));
        }
    }

    private void RaiseRemoteStorageConnectionStateChanged(string fixtureId, ConnectionState connectionState)
    {
        try
        {
            // Same guard as RaisePublishStatusChanged: a handler exception is logged and never
            // reaches the import or submit flow.
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(fixtureId, connectionState));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error when handling {event}", nameof(ConnectionStateChanged));
        }
    }

    private void RaiseRemoteStorageConnectionStateChanged(string fixtureId, ConnectionState connectionState, ErrorType errorType, string? errorMessage)
    {
        try
        {
            // The error overload used by the catch blocks keeps the error type and resource
            // message with the Disconnected state.
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(fixtureId, connectionState, errorType, errorMessage));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error when handling {event}", nameof(ConnectionStateChanged));
        }
    }
}
