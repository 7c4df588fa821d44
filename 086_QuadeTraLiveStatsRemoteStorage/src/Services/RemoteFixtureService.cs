/*
 * Imports a fixture from the remote data store into local game and event storage, and pushes
 * locally recorded events back to it as post-game edits. An import fetches the fixture and
 * replaces the local game and events only when the remote copy is newer or holds more events;
 * fixture data, files and prematch data are then passed to virtual hooks. A post-game edit checks
 * the local game against the remote fixture, appends only the events the remote lacks while
 * holding the fixture lock, and then stores the new remote update time locally. The import and
 * submit methods report progress through ConnectionStateChanged and PublishStatusChanged. On any
 * failure they raise a Disconnected state with an error type and rethrow.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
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
using EventDataStore = QuadeTra.LiveStats.Domain.IEventStore;

namespace QuadeTra.LiveStats.RemoteStorage.Services
{
    /// <summary>
    /// Subclasses change import behaviour through the protected virtual hooks. The base versions
    /// store no fixture data or files, return metadata unchanged and import no prematch data.
    /// </summary>
    public class RemoteFixtureService : IRemoteFixtureService, INotifyPublishStatusChanged
    {
        /// <summary>
        /// Supplies the key that the remote store uses for locking, unlocking, appending events and
        /// updating metadata.
        /// </summary>
        private readonly IMachineIdProvider _machineIdProvider;
        private readonly IResilientRemoteDataStoreClient _remoteDataStoreClient;
        private readonly EventDataStore _eventStore;
        private readonly IEventDataMapper _eventDataMapper;
        /// <summary>
        /// Protected so that subclasses overriding the hooks can log and reach local games.
        /// </summary>
        protected readonly ILogger<RemoteFixtureService> Logger;
        protected readonly ILocalGameRepository LocalGameRepository;

        /// <summary>
        /// Carries a published count or sequence number together with the local event count, so
        /// that subscribers can show submit progress.
        /// </summary>
        public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;
        /// <summary>
        /// Raised as Connected when remote work starts, and as Disconnected when it ends, with
        /// error details only on failure.
        /// </summary>
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public RemoteFixtureService(ILogger<RemoteFixtureService> logger, 
            IMachineIdProvider machineIdProvider,
            IResilientRemoteDataStoreClient remoteDataStoreClient, 
            ILocalGameRepository localGameRepository, 
            EventDataStore eventStore,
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
        /// Uses the stream key returned by the remote store. When the response has none, the
        /// fixture id is used, so a null StreamKey for fixture "F1" gives stream key "F1".
        /// Connected is raised before the fetch, so a failed fetch is seen as Connected followed by
        /// Disconnected with an error. The specific catches must stay above the general one or
        /// their error types would never be reported.
        /// </summary>
        public async Task ImportFixture(string fixtureId, ImportFixtureSettings settings, string correlationId = null, CancellationToken cancellationToken = default)
        {
            try
            {
                Logger.LogInformation("[{fixtureId}] Importing fixture from remote store.", fixtureId);
                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);

                // When the settings ask for it, an unfinalized remote fixture throws
                // GameNotFinalizedException here, before any local data is touched.
                var response = await GetFixture(fixtureId, correlationId, cancellationToken, settings.ValidateFinalizationBeforeImport);
                var streamKey = response.StreamKey ?? fixtureId;

                // On success, the Disconnected state without an error is raised inside
                // ImportFixtureAsync, not here.
                await ImportFixtureAsync(response.Fixture, streamKey, settings, correlationId, cancellationToken);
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
        /// Same flow as the other overload, except that the caller's stream key is always used and
        /// the StreamKey in the response is ignored. The takeover path depends on this.
        /// </summary>
        public async Task ImportFixture(string fixtureId, string streamKey, ImportFixtureSettings settings, string correlationId = null, CancellationToken cancellationToken = default)
        {
            try
            {
                Logger.LogInformation("[{fixtureId}] Importing fixture from remote store.", fixtureId);
                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);

                var response = await GetFixture(fixtureId, correlationId, cancellationToken, settings.ValidateFinalizationBeforeImport);

                await ImportFixtureAsync(response.Fixture, streamKey, settings, correlationId, cancellationToken);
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
        /// Local state is read first. The remote fixture must then pass the update-time and
        /// event-count checks before any events are published. After publishing, the local game's
        /// remote timestamp is refreshed so that a later submit compares against the state after
        /// the append.
        /// </summary>
        public async Task SubmitPostGameEdit(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
        {
            try
            {
                Logger.LogInformation("[{fixtureId}] Starting submit post game edit.", fixtureId);

                var localGame = LocalGameRepository.Get(fixtureId);
                var localEvents = _eventStore.Load(fixtureId);

                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Connected);
                // Reports zero published out of the local event count, since the remote count is
                // not yet known.
                RaisePublishStatusChanged(fixtureId, 0, localEvents.Length);

                // No finalization check is asked for here, so unfinalized remote fixtures can
                // still receive edits.
                var remote = await GetFixture(fixtureId, correlationId, cancellationToken);
                var remoteFixture = remote.Fixture;

                Validations.ValidateFixtureUpdatedTime(localGame, remoteFixture);
                Validations.ValidateEventsCount(localEvents, remoteFixture);

                // After the checks pass, the events already on the remote count as published.
                RaisePublishStatusChanged(fixtureId, remoteFixture.EventCount, localEvents.Length);

                await PublishNewEvents(localEvents, remoteFixture, correlationId, cancellationToken);
                await UpdateLocalGameRemoteUpdatedTime(fixtureId, localGame, correlationId, cancellationToken);

                // A Disconnected state with no error marks a successful submit.
                RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);

                Logger.LogInformation("[{fixtureId}] Post game edit finished.", fixtureId);
            }
            catch (GameNotFoundInRemoteStorageException ex)
            {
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
        /// Unlike the private GetFixture, a missing fixture gives Exists = false instead of an
        /// exception, and no connection events are raised. The machine id is sent as the lock key,
        /// and IsLockedByThisMachine is taken from the response's IsFixtureLockedByGivenKey.
        /// </summary>
        public async Task<FixtureStatus> GetFixtureStatus(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
        {
            Logger.LogInformation("[{fixtureId}] Starting get status for fixture.", fixtureId);

            var response = await _remoteDataStoreClient.GetFixture(new GetFixtureRequest() { FixtureId = fixtureId, LockKey = _machineIdProvider.GetMachineId() }, correlationId, cancellationToken);
            if(response?.Fixture == null)
            {
                return new FixtureStatus { FixtureId = fixtureId, Exists = false };
            }

            return new FixtureStatus
            {
                FixtureId = fixtureId,
                Exists = true,
                IsFinalized = response.Fixture.IsGameFinalized,
                IsLocked = response.Fixture.IsFixtureLocked,
                IsLockedByThisMachine = response.Fixture.IsFixtureLockedByGivenKey,
                Metadata = response.Fixture.Metadata
            };
        }

        /// <summary>
        /// The lock is taken under this machine's id, with isForced passed as Force. Failures
        /// propagate without being logged or raised as events here.
        /// </summary>
        public async Task LockFixture(string fixtureId, bool isForced, string correlationId = null, CancellationToken cancellationToken = default)
        {
            Logger.LogInformation("[{fixtureId}] Starting lock for fixture.", fixtureId);

            await _remoteDataStoreClient.Lock(new LockRequest() { FixtureId = fixtureId, Force = isForced, LockKey = _machineIdProvider.GetMachineId() }, correlationId, cancellationToken);

            Logger.LogInformation("[{fixtureId}] Lock for fixture finished.", fixtureId);
        }

        public async Task<bool> CanImportAndTakeOverControl(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
        {
            Logger.LogInformation("[{fixtureId}] Getting remote status for fixture.", fixtureId);
            var fixtureStatus = await GetFixtureStatus(fixtureId, correlationId, cancellationToken);

            // A takeover needs a fixture that exists, is locked by another machine and is not
            // finalized. For example, Exists, IsLocked and !IsLockedByThisMachine with IsFinalized
            // false give true. An unlocked fixture, or one locked by this machine, gives false.
            var canTakeOver = fixtureStatus.Exists && fixtureStatus.IsLocked && !fixtureStatus.IsLockedByThisMachine && !fixtureStatus.IsFinalized;
            Logger.LogInformation("[{fixtureId}] Checking if fixture can be taken over. CanTakeOver: {canTakeOver} - Exists: {exists} - IsLocked: {isLocked} - IsLockedByThisMachine: {isLockedByThisMachine} - IsFinalized: {isFinalized}",
                fixtureId, canTakeOver, fixtureStatus.Exists, fixtureStatus.IsLocked, fixtureStatus.IsLockedByThisMachine, fixtureStatus.IsFinalized);
            return canTakeOver;
        }

        /// <summary>
        /// The forced lock comes before the import. If locking throws, no import runs and no
        /// connection state events are raised, because LockFixture has no handlers.
        /// </summary>
        public async Task ImportAndTakeOverControl(string fixtureId, string streamKey, string correlationId = null, CancellationToken cancellationToken = default)
        {
            Logger.LogInformation("[{fixtureId}] Starting take over for game.", fixtureId);
            var settings = new ImportFixtureSettings
            {
                IsGameTakeover = true
            };

            await LockFixture(fixtureId, true, correlationId, cancellationToken);
            await ImportFixture(fixtureId, streamKey, settings, correlationId, cancellationToken);

            Logger.LogInformation("[{fixtureId}] Take over for game finished", fixtureId);
        }

        /// <summary>
        /// LastUpdatedAtUtc is the time of the last event, or the current UTC time when the list is
        /// empty. It returns a Task so that overrides can do asynchronous work.
        /// </summary>
        protected virtual Task<LocalGame> CreateLocalGame(System.Collections.Generic.IReadOnlyCollection<Event> events, FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings)
        {
            var lastEvent = events.LastOrDefault();

            var localGame = new LocalGame
            {
                FixtureId = remoteFixture.FixtureId,
                LastUpdatedAtUtc = lastEvent?.UtcEventTime ?? DateTime.UtcNow,
                RemoteGameLastUpdatedAtUtc = remoteFixture.LastUpdatedTimeUtc,
                StreamKey = streamKey,
                GameKind = QuadeTra.LiveStats.Models.GameKind.Remote,
                IsGameTakeover = settings.IsGameTakeover,
                IsPostGameEdit = settings.IsPostGameEdit,
                IsReStreaming = settings.IsReStreaming
            };

            return Task.FromResult(localGame);
        }

        /// <summary>
        /// Receives the response from GetFixtureData during every import, whether or not the events
        /// were replaced.
        /// </summary>
        protected virtual void StoreFixtureData(string fixtureId, GetFixtureDataResponse fixtureData)
        {
            // Intentionally left blank, to be overridden by subclasses if needed.
        }

        /// <summary>
        /// Receives the file list from GetFixtureFiles. Overrides can fetch content with GetFile.
        /// </summary>
        protected virtual void StoreFixtureFiles(string fixtureId, System.Collections.Generic.List<FileDto> files)
        {
            // Intentionally left blank, to be overridden by subclasses if needed.
        }

        /// <summary>
        /// The value returned is sent as the fixture metadata in the update made after events are
        /// appended during a post-game edit.
        /// </summary>
        protected virtual string UpdateFixtureMetadata(string fixtureId, string metadata)
        {
            return metadata;
        }

        /// <summary>
        /// Runs last in each import, after fixture data and files.
        /// </summary>
        protected virtual Task ImportPrematchData(string fixtureId, string correlationId, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns null, the default for a class type, when the fixture is null or its metadata is
        /// null or empty; otherwise deserializes the metadata JSON into T.
        /// </summary>
        protected T GetMetadata<T>(FixtureDto fixture) where T : class
        {
            return !string.IsNullOrEmpty(fixture?.Metadata)
                ? RemoteDataStoreSerializer.Deserialize<T>(fixture.Metadata)
                : default;
        }

        /// <summary>
        /// Same rule as GetMetadata, applied to the Data string of a fixture data response.
        /// </summary>
        protected T GetFixtureData<T>(GetFixtureDataResponse fixtureData) where T : class
        {
            return !string.IsNullOrEmpty(fixtureData?.Data)
                ? RemoteDataStoreSerializer.Deserialize<T>(fixtureData.Data)
                : default;
        }

        /// <summary>
        /// Finds the file by id and downloads its URL as a string. An unknown id returns null
        /// without logging. Any download failure is logged and also returns null, so callers must
        /// handle null rather than exceptions.
        /// </summary>
        protected async Task<string> GetFile(System.Collections.Generic.List<FileDto> files, string fileId)
        {
            try
            {
                var file = files.FirstOrDefault(f => f.FileId == fileId);
                if (file == null)
                    return null;

                var httpClient = new HttpClient();
                var response = await httpClient.GetAsync(new Uri(file.Url));
                // A non-success status throws here, and the catch below turns it into a null
                // result.
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error getting fixture file {fileId}.", fileId);
                return null;
            }
        }

        /// <summary>
        /// The events are replaced when the remote update time is later than the one stored
        /// locally, or when the remote fixture has more events. For example, local 10:00 against
        /// remote 10:05 triggers a replacement. Equal times with 120 remote events against 100
        /// local also trigger one. When neither holds, the events are kept, but fixture data, files
        /// and prematch data are still imported.
        /// </summary>
        private async Task ImportFixtureAsync(FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings, string correlationId, CancellationToken cancellationToken)
        {
            var fixtureId = remoteFixture.FixtureId;
            var localGame = LocalGameRepository.Get(fixtureId);
            var localEvents = _eventStore.Load(fixtureId);

            // With no local game the comparison uses DateTime.MinValue, so any remote time counts
            // as later and a first import always replaces the events.
            var hasLaterUpdate = remoteFixture.LastUpdatedTimeUtc > (localGame?.RemoteGameLastUpdatedAtUtc ?? DateTime.MinValue);
            var hasMoreRemoteEvents = remoteFixture.EventCount > localEvents.Length;

            if (hasLaterUpdate || hasMoreRemoteEvents)
            {
                await ImportEventStorage(remoteFixture, streamKey, settings, correlationId, cancellationToken);
            }

            await ImportFixtureData(fixtureId, correlationId, cancellationToken);
            await ImportFixtureFiles(fixtureId, correlationId, cancellationToken);
            await ImportPrematchData(fixtureId, correlationId, cancellationToken);

            RaiseRemoteStorageConnectionStateChanged(fixtureId, ConnectionState.Disconnected);
            Logger.LogInformation("[{fixtureId}] Fixture imported from remote store.", fixtureId);
        }

        /// <summary>
        /// Requests one batch of events from offset 0 with a limit of 3000. The sequence is
        /// validated before anything is deleted, so a rejected sequence leaves the existing local
        /// game and events in place.
        /// </summary>
        private async Task ImportEventStorage(FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings, string correlationId, CancellationToken cancellationToken)
        {
            var remoteEventsResponse = await _remoteDataStoreClient.GetEventsBatch(new GetEventsBatchRequest { FixtureId = remoteFixture.FixtureId, Offset = 0, Limit = 3000 }, correlationId, cancellationToken);
            var localEvents = _eventDataMapper.MapEventDto(remoteEventsResponse.Events);

            Validations.ValidateEventsSequence(remoteFixture.FixtureId, localEvents);

            var localGame = await CreateLocalGame(localEvents, remoteFixture, streamKey, settings);

            // Deleting before storing makes the import a full replacement of the local game and
            // its events, not a merge.
            LocalGameRepository.Delete(remoteFixture.FixtureId);
            LocalGameRepository.Store(localGame);
            _eventStore.Delete(remoteFixture.FixtureId);
            _eventStore.Load(remoteFixture.FixtureId);
            _eventStore.Store(remoteFixture.FixtureId, localEvents.ToArray());
        }

        private async Task ImportFixtureData(string fixtureId, string correlationId, CancellationToken cancellationToken)
        {
            var fixtureDataResponse = await _remoteDataStoreClient.GetFixtureData(new FixtureRequest() { FixtureId = fixtureId }, correlationId, cancellationToken);
            StoreFixtureData(fixtureId, fixtureDataResponse);
        }

        private async Task ImportFixtureFiles(string fixtureId, string correlationId, CancellationToken cancellationToken)
        {
            var filesResponse = await _remoteDataStoreClient.GetFixtureFiles(new FixtureRequest() { FixtureId = fixtureId }, correlationId, cancellationToken);
            StoreFixtureFiles(fixtureId, filesResponse.Files);
        }

        /// <summary>
        /// A null response or a null fixture becomes GameNotFoundInRemoteStorageException. The
        /// finalization check runs only when the caller asks for it. No lock key is sent, unlike
        /// GetFixtureStatus.
        /// </summary>
        private async Task<GetFixtureResponse> GetFixture(string fixtureId, string correlationId, CancellationToken cancellationToken, bool validateIsGameFinalized = false)
        {
            var response = await _remoteDataStoreClient.GetFixture(new GetFixtureRequest { FixtureId = fixtureId }, correlationId, cancellationToken);
            
            if (response?.Fixture == null)
            {
                throw new GameNotFoundInRemoteStorageException($"Fixture {fixtureId} was not found in remote storage.");
            }

            if (validateIsGameFinalized && !response.Fixture.IsGameFinalized)
            {
                throw new GameNotFinalizedException();
            }

            return response;
        }

        /// <summary>
        /// Only the tail that the remote store lacks is sent. With 105 local events and a remote
        /// EventCount of 100, Skip(100) sends the last five. Equal counts return early without
        /// locking anything.
        /// </summary>
        private async Task PublishNewEvents(System.Collections.Generic.IReadOnlyCollection<Event> localEvents, FixtureDto remoteFixture, string correlationId, CancellationToken cancellationToken)
        {
            if (localEvents.Count == remoteFixture.EventCount)
            {
                Logger.LogInformation(" [{fixtureId}] Submittable fixture has the same events count locally and remotely. No publish.", remoteFixture.FixtureId);
                return;
            }

            var machineId = _machineIdProvider.GetMachineId();
            var eventsToSubmit = localEvents.Skip(remoteFixture.EventCount).ToArray();

            // The lock is taken without Force. The finally block releases it even when the append
            // or the metadata update throws, so a failed publish does not leave the fixture locked
            // by this machine.
            await _remoteDataStoreClient.Lock(new LockRequest { FixtureId = remoteFixture.FixtureId, LockKey = machineId }, correlationId, cancellationToken);
            try
            {
                await _remoteDataStoreClient.AppendEvents(_eventDataMapper.GetAppendEventRequest(remoteFixture.FixtureId, eventsToSubmit, machineId), correlationId, cancellationToken);
                await _remoteDataStoreClient.UpdateFixtureMetadata(new UpdateFixtureRequest { FixtureId = remoteFixture.FixtureId, LockKey = machineId, Metadata = UpdateFixtureMetadata(remoteFixture.FixtureId, remoteFixture.Metadata) }, correlationId, cancellationToken);
            }
            finally
            {
                await _remoteDataStoreClient.Unlock(new LockedFixtureRequest { FixtureId = remoteFixture.FixtureId, LockKey = machineId }, correlationId, cancellationToken);
            }

            // Reports the sequence number of the last appended event against the local event
            // count.
            RaisePublishStatusChanged(remoteFixture.FixtureId, eventsToSubmit.Last().SequenceNo, localEvents.Count);
        }

        private async Task UpdateLocalGameRemoteUpdatedTime(string fixtureId, LocalGame localGame, string correlationId, CancellationToken cancellationToken)
        {
            var remote = await GetFixture(fixtureId, correlationId, cancellationToken);
            // Stores the remote time as UTC so that the next submit compares like with like.
            localGame.RemoteGameLastUpdatedAtUtc = remote.Fixture.LastUpdatedTimeUtc.ToUniversalTime();
            LocalGameRepository.Store(localGame);
        }

        /// <summary>
        /// Exceptions from subscribers are logged and swallowed, so a failing handler cannot abort
        /// an import or submit partway through.
        /// </summary>
        private void RaisePublishStatusChanged(string fixtureId, int lastPublishedEventSequenceNo, int lastRegisteredEventSequenceNo)
        {
            try
            {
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
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(fixtureId, connectionState));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error when handling {event}", nameof(ConnectionStateChanged));
            }
        }

        /// <summary>
        /// The overload with error details, used by every failure path. The one without is used for
        /// Connected and for successful Disconnected states.
        /// </summary>
        private void RaiseRemoteStorageConnectionStateChanged(string fixtureId, ConnectionState connectionState, ErrorType errorType, string errorMessage)
        {
            try
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(fixtureId, connectionState, errorType, errorMessage));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error when handling {event}", nameof(ConnectionStateChanged));
            }
        }
    }
}
