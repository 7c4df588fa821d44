/*
 * Publishes one fixture's locally recorded events to a remote data store on a background task,
 * keeping the remote event sequence in step with the local one. StartProcessing resets per-fixture
 * state and launches ProcessMessages. That task reads the remote fixture, creates it if missing,
 * locks it with the machine id, then sends batches from LastSequenceNumber until the local match
 * is finalized. New local events wake the send loop through a semaphore released by the provider's
 * EventsAdded handler. StopProcessing cancels both token sources, waits briefly for the task and
 * clears all state. Progress and connection changes go out through two events whose handler
 * exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Exceptions;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Properties;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using QuadeTra.Logging;
using Newtonsoft.Json;
using ConnectionState = QuadeTra.LiveStats.RemoteStorage.Models.ConnectionState;

namespace QuadeTra.LiveStats.RemoteStorage.Services
{
    public abstract class RemoteDataStoreSendingServiceBase<TFixtureData, TFixtureMetaData> : IRemoteDataStoreSendingService, INotifyPublishStatusChanged
    {
        /// <summary>
        /// Upper bound on the number of events requested from the provider for a single
        /// AppendEvents call.
        /// </summary>
        private const int MaxBatchSize = 9;
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(RemoteDataStoreSendingServiceBase<TFixtureData, TFixtureMetaData>));

        protected readonly IFixtureDataProvider<TFixtureMetaData> FixtureDataProvider;
        protected readonly IEventDataMapper EventDataMapper;
        protected readonly IResilientRemoteDataStoreClient Client;
        protected readonly IMachineIdProvider MachineIdProvider;

        /// <summary>
        /// Token cancels remote calls and the send loop. FixtureDataToken is handed to the fixture
        /// data save and to SaveFixtureFiles. StopProcessing cancels both together.
        /// </summary>
        protected CancellationTokenSource Token;
        protected CancellationTokenSource FixtureDataToken;

        private Task _processingTask;
        /// <summary>
        /// Binary wake-up signal, created with count 0 and maximum 1, so any number of EventsAdded
        /// notifications collapse into one pending wake-up of the send loop.
        /// </summary>
        private SemaphoreSlim _eventAddedSemaphore;
        /// <summary>
        /// Last connection state forwarded from the client. It is nullable, so the very first
        /// client notification always differs and is forwarded.
        /// </summary>
        private ConnectionState? _connectionState;

        protected string LockKey;
        /// <summary>
        /// Sequence number reported by the last successful append. It is passed as the starting
        /// point to GetEvents and compared with the finalization sequence number.
        /// </summary>
        protected int LastSequenceNumber;

        protected bool IsProcessing { get; private set; }

        protected string FixtureId { get; private set; }

        protected bool FixtureExistsRemotely { get; private set; }

        protected bool EventsSendingStarted { get; private set; }

        protected bool FixtureFinalizedRemotely { get; private set; }

        public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        protected RemoteDataStoreSendingServiceBase(IMachineIdProvider machineIdProvider,
            IFixtureDataProvider<TFixtureMetaData> fixtureDataProvider,
            IResilientRemoteDataStoreClient client,
            IEventDataMapper eventDataMapper)
        {
            MachineIdProvider = machineIdProvider;
            FixtureDataProvider = fixtureDataProvider;
            Client = client;
            EventDataMapper = eventDataMapper;
            // Both subscriptions last for the instance's lifetime. OnFixtureDataAdded filters on
            // FixtureId, so events for other fixtures are ignored.
            FixtureDataProvider.EventsAdded += OnFixtureDataAdded;
            Client.ConnectionStateChanged += OnConnectionStateChanged;
        }

        /// <summary>
        /// Repeated client notifications of the same state are suppressed. StartProcessing and the
        /// error paths raise states directly without updating _connectionState.
        /// </summary>
        private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs args)
        {
            if (_connectionState != args.ConnectionState)
            {
                _connectionState = args.ConnectionState;
                RaiseRemoteStorageConnectionStateChanged(args.ConnectionState);
            }
        }

        /// <summary>
        /// A call for the fixture already running is a no-op, while a different fixture stops the
        /// current one first. A null sequence number starts from 0, and GetFixture may later
        /// replace it with the remote event count.
        /// </summary>
        public void StartProcessing(string startingFixtureId, int? lastPublishedEventSequenceNumber = null)
        {
            if (IsProcessing)
            {
                if (startingFixtureId == FixtureId)
                {
                    _logger.Info("RDS publishing already started for fixture {0}", startingFixtureId);
                    return;
                }
                else
                {
                    StopProcessing(FixtureId);
                }
            }

            FixtureId = startingFixtureId;
            // The machine id serves as the lock key in every request that carries one.
            LockKey = MachineIdProvider.GetMachineId();
            LastSequenceNumber = lastPublishedEventSequenceNumber ?? 0;

            Token = new CancellationTokenSource();
            FixtureDataToken = new CancellationTokenSource();
            // A fresh semaphore per run; count 0 means the loop blocks on its first empty batch
            // until an event arrives.
            _eventAddedSemaphore = new SemaphoreSlim(0, 1);

            IsProcessing = true;
            // Connected is reported before any remote call has succeeded; later failures report
            // Disconnected with an error type.
            RaiseRemoteStorageConnectionStateChanged(ConnectionState.Connected);

            // StartNew with an async delegate returns Task<Task>. Unwrap yields a task that
            // completes when ProcessMessages finishes, not when it reaches its first await.
            _processingTask = Task.Factory.StartNew(ProcessMessages, Token.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default).Unwrap();

            _logger.Info("RDS publishing started for fixture {0}", startingFixtureId);
        }

        /// <summary>
        /// Calls while idle are ignored. A mismatched fixture id throws and leaves processing
        /// running.
        /// </summary>
        public void StopProcessing(string stoppingFixtureId)
        {
            if (IsProcessing == false)
            {
                return;
            }

            if (FixtureId != stoppingFixtureId)
            {
                throw new ArgumentException($"Attempted to stop processing RDS publishing for fixture id {stoppingFixtureId} while fixture id {FixtureId} was being processed", nameof(stoppingFixtureId));
            }

            // Cancelling first ends a pending semaphore wait and in-flight remote calls, so the
            // bounded wait below can see the task finish.
            Token.Cancel();
            FixtureDataToken.Cancel();
            RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected);

            try
            {
                // Wait gives up after one second. Exceptions from Wait, or from Dispose on a task
                // that has not completed, are absorbed by the catch.
                _processingTask.Wait(1000);
                _processingTask.Dispose();
            }
            catch
            {
                // Attempt to wait for a second
            }

            Token.Dispose();
            FixtureDataToken.Dispose();
            Token = null;
            FixtureDataToken = null;

            // All per-fixture state returns to its initial values so the next StartProcessing
            // begins clean. With FixtureId null, OnFixtureDataAdded ignores events carrying a real
            // fixture id.
            FixtureId = null;
            LockKey = null;
            LastSequenceNumber = 0;
            _processingTask = null;
            _eventAddedSemaphore.Dispose();
            _eventAddedSemaphore = null;

            IsProcessing = false;

            FixtureExistsRemotely = false;
            FixtureFinalizedRemotely = false;
            EventsSendingStarted = false;

            _logger.Info("RDS publishing stopped for fixture {0}", stoppingFixtureId);
        }

        /// <summary>
        /// LastAcknowledgedSequenceNumber is filled from the local total event count for the given
        /// id. LastSequenceNumber is this instance's current value whatever fixtureId is passed.
        /// </summary>
        public RemoteStoreProgress GetRemoteStoreProgress(string fixtureId)
        {
            return new RemoteStoreProgress
            {
                FixtureId = fixtureId,
                LastAcknowledgedSequenceNumber = FixtureDataProvider.GetTotalEventsCount(fixtureId),
                LastSequenceNumber = LastSequenceNumber
            };
        }

        /// <summary>
        /// This is the task's entry point, so every exception has to be caught here; failures
        /// become a Disconnected state with an error type instead of escaping.
        /// </summary>
        private async Task ProcessMessages()
        {
            try
            {
                await CreateFixtureAndSendEvents();
            }
            catch (ForbiddenException e)
            {
                // Forbidden, validation and not-found failures each map to their own ErrorType, so
                // listeners can tell them apart from the generic Unknown case below.
                _logger.Error(e, $"Forbidden exception (lock keys mismatch) occurred when Processing Messages for {{0}} for fixture [{{1}}]", GetType().FullName, FixtureId);
                RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Forbidden, Resource.Error_Forbidden);
            }
            catch (ValidationException e)
            {
                _logger.Error(e, "Validation exception occurred when publishing for fixture [{0}]", FixtureId);
                RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Validation, Resource.Error_Unknown);
            }
            catch (NotFoundException e)
            {
                _logger.Error(e, $"Not Found exception occurred when Processing Messages for {{0}} for fixture [{{1}}]", GetType().FullName, FixtureId);
                RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.NotFound, Resource.Error_NotFound);
            }
            catch (OperationCanceledException)
            {
                //Exception is expected if we're requested to Stop().
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Unhandled exception occurred when Processing Messages for {{0}} for fixture [{{1}}]", GetType().FullName, FixtureId);
                RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Unknown, Resource.Error_Unknown);
            }
        }

        /// <summary>
        /// The sequence runs as follows: read the remote state, refuse if the remote is ahead, stop
        /// if already finalized, create if missing, lock, then run the send loop.
        /// </summary>
        private async Task CreateFixtureAndSendEvents()
        {
            var remoteDataStoreFixture = await GetFixture();

            var lastEventSequenceNumber = FixtureDataProvider.GetTotalEventsCount(FixtureId);
            // Example: remote EventCount 12 against local total 10 means the remote is ahead, so
            // Disconnected/Forbidden is reported and nothing is sent. Equal counts, or a missing
            // remote fixture, proceed.
            if (remoteDataStoreFixture != null
                && remoteDataStoreFixture.EventCount > lastEventSequenceNumber)
            {
                _logger.Error("RDS contains more data than local machine for fixture id {FixtureId}. Local events count: {LocalEventsCount}. RDS events count {RemoteEventCount}.", FixtureId, lastEventSequenceNumber, remoteDataStoreFixture.EventCount);
                RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Forbidden, Resource.Error_Forbidden);
                return;
            }

            // An already finalized remote fixture only gets a finalized status report; no lock or
            // append is attempted.
            if (FixtureFinalizedRemotely)
            {
                NotifyRemoteStorageStatusChanged(true);
                return;
            }

            if (!FixtureExistsRemotely)
            {
                await CreateFixture();
            }

            NotifyRemoteStorageStatusChanged(false);

            // The lock is requested on every run, after any creation and before the first append.
            await LockFixture();

            await HandleEventsSendingAndFinalizing();
        }

        private async Task<FixtureDto> GetFixture()
        {
            var getFixtureRequest = new GetFixtureRequest
            {
                FixtureId = FixtureId,
                LockKey = LockKey
            };

            // A null response or null Fixture means the fixture is absent remotely, and the flags
            // keep their reset values.
            var fixtureResponse = await Client.GetFixture(getFixtureRequest, Token.Token);
            if (fixtureResponse?.Fixture != null)
            {
                FixtureExistsRemotely = true;
                FixtureFinalizedRemotely = fixtureResponse.Fixture.IsGameFinalized;
                // The remote event count becomes the resume point only when the fixture is locked
                // by this machine's key. Example: start with 5, remote locked by us with 8 events,
                // and sending resumes from 8; locked by another key, it stays 5.
                LastSequenceNumber = fixtureResponse.Fixture.IsFixtureLockedByGivenKey ? fixtureResponse.Fixture.EventCount : LastSequenceNumber;
            }

            return fixtureResponse?.Fixture;
        }

        private async Task CreateFixture()
        {
            var createFixtureRequest = new CreateFixtureRequest
            {
                FixtureId = FixtureId,
                LockKey = LockKey,
                Metadata = GetFixtureMetaDataSerialized()
            };

            await Client.CreateFixture(createFixtureRequest, Token.Token);
            // The fixture counts as existing as soon as creation returns, before its data and
            // files are saved.
            FixtureExistsRemotely = true;

            // A null GetFixtureData result makes SaveFixtureData return without sending a request.
            SaveFixtureData(GetFixtureData(), FixtureDataToken.Token);
            SaveFixtureFiles(FixtureDataToken.Token);
        }

        private async Task LockFixture()
        {
            var lockRequest = new LockRequest
            {
                FixtureId = FixtureId,
                LockKey = LockKey
            };

            await Client.Lock(lockRequest, Token.Token);
        }

        protected void SaveFixtureData(TFixtureData fixtureData, CancellationToken cancellationToken)
        {
            if (fixtureData == null)
            {
                return;
            }

            var saveFixtureDataRequest = new SaveFixtureDataRequest
            {
                FixtureId = FixtureId,
                LockKey = LockKey,
                Data = Serialize(fixtureData)
            };

            // we are NOT awaiting save fixture data, to avoid blocking possible sending of the events
            Client.SaveFixtureData(saveFixtureDataRequest, cancellationToken);
        }

        /// <summary>
        /// Subclass hook run once after the remote fixture is created, receiving FixtureDataToken.
        /// </summary>
        protected virtual void SaveFixtureFiles(CancellationToken cancellationToken)
        {
        }

        /// <summary>
        /// Unlike the fixture requests, the file save and delete requests carry no LockKey.
        /// </summary>
        protected async Task SaveFixtureFile(string fileId, string fileBase64, CancellationToken cancellationToken)
        {
            var saveFixtureFilesRequest = new SaveFixtureFileRequest
            {
                FixtureId = FixtureId,
                File = new FileDto() { Payload = fileBase64, FileId = fileId }
            };

            await Client.SaveFixtureFile(saveFixtureFilesRequest, cancellationToken);
        }

        protected async Task DeleteFixtureFile(string fileId, CancellationToken cancellationToken)
        {
            var deleteFixtureFilesRequest = new DeleteFixtureFileRequest
            {
                FixtureId = FixtureId,
                FileId = fileId
            };

            await Client.DeleteFixtureFile(deleteFixtureFilesRequest, cancellationToken);
        }

        /// <summary>
        /// Each pass fetches up to MaxBatchSize events from LastSequenceNumber. An empty batch
        /// either finalizes or waits for a wake-up, and a full one is sent. The loop ends on
        /// cancellation, finalization, or a gap or validation error.
        /// </summary>
        private async Task HandleEventsSendingAndFinalizing()
        {
            while (!Token.IsCancellationRequested)
            {
                EventsSendingStarted = true;

                var events = FixtureDataProvider.GetEvents(FixtureId, LastSequenceNumber, MaxBatchSize);

                if (events.Length == 0)
                {
                    if (ShouldFinalizeMatchInRemoteDataStore())
                    {
                        await FinalizeGame();
                        break;
                    }

                    // On stop, WaitAsync throws OperationCanceledException, which ProcessMessages
                    // absorbs silently.
                    await _eventAddedSemaphore.WaitAsync(Token.Token);
                    continue;
                }

                try
                {
                    await SendMessages(events);
                }
                catch (GapInSequenceException e)
                {
                    _logger.Error(e, "Gap in sequence exception occurred when publishing for fixture [{0}]", FixtureId);
                    RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.SequenceMisaligned, Resource.Error_SequenceMisaligned);
                    break;
                }
                catch (ValidationException e)
                {
                    _logger.Error(e, "Validation exception occurred when publishing for fixture [{0}]", FixtureId);
                    RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Validation, Resource.Error_Unknown);
                    break;
                }

                // Checking after each send lets the batch containing the finalization event
                // trigger finalization without waiting for another wake-up.
                if (ShouldFinalizeMatchInRemoteDataStore())
                {
                    await FinalizeGame();
                    break;
                }
            }
        }

        /// <summary>
        /// True only when the sequence number matches and the local match is finalized. A null
        /// finalization sequence number never equals an int, so it yields false. Example:
        /// finalization at 40 and last sent 40 finalizes, while last sent 36 keeps sending.
        /// </summary>
        private bool ShouldFinalizeMatchInRemoteDataStore()
        {
            return FixtureDataProvider.GetFinalizationEventSeqNo(FixtureId) == LastSequenceNumber
                   && FixtureDataProvider.IsMatchFinalized(FixtureId);
        }

        private async Task SendMessages(IEnumerable<Event> events)
        {
            var appendEventsRequest = EventDataMapper.GetAppendEventRequest(FixtureId, events, LockKey);

            AppendEventsResponse response = await Client.AppendEvents(appendEventsRequest, Token.Token);

            // On a gap, the exception is thrown before LastSequenceNumber changes, so the resume
            // point stays at the last accepted batch.
            if (response.GapInSequence)
            {
                throw new GapInSequenceException();
            }

            LastSequenceNumber = response.LastValidSequenceNo;
            NotifyRemoteStorageStatusChanged(false);
        }

        private async Task FinalizeGame()
        {
            var finalizeGameRequest = new FinalizeGameRequest
            {
                FixtureId = FixtureId,
                EventCount = FixtureDataProvider.GetFinalizationEventSeqNo(FixtureId) ?? 0, // we already know it cannot be null
                LockKey = LockKey
            };

            // Listeners learn of finalization right after this call succeeds. If the metadata
            // update then fails, its exception reaches ProcessMessages and the flags below stay
            // unchanged.
            await Client.FinalizeGame(finalizeGameRequest, Token.Token);

            NotifyRemoteStorageStatusChanged(true);

            var updateFixtureRequest = new UpdateFixtureRequest
            {
                FixtureId = FixtureId,
                LockKey = LockKey,
                Metadata = GetFixtureMetaDataSerialized()
            };
            await Client.UpdateFixtureMetadata(updateFixtureRequest, Token.Token);

            EventsSendingStarted = false;
            FixtureFinalizedRemotely = true;
        }

        protected bool IsMatchStarted()
        {
            return FixtureDataProvider.IsMatchStarted(FixtureId);
        }

        /// <summary>
        /// Only events for the fixture being processed report status and wake the loop.
        /// </summary>
        private void OnFixtureDataAdded(object sender, EventsAddedArgs args)
        {
            if (FixtureId != args.FixtureId)
            {
                return;
            }

            NotifyRemoteStorageStatusChanged(FixtureFinalizedRemotely);
            ReleaseEventsAddedSemaphore();
        }

        private void ReleaseEventsAddedSemaphore()
        {
            // Releasing only at count 0 keeps within the maximum of 1; a second Release would
            // throw SemaphoreFullException.
            if (_eventAddedSemaphore.CurrentCount == 0)
            {
                _eventAddedSemaphore.Release();
            }
        }

        protected abstract TFixtureData GetFixtureData();

        /// <summary>
        /// Handler exceptions are logged rather than rethrown, so a failing subscriber cannot end
        /// the send loop. The same holds for both connection-state raisers below.
        /// </summary>
        private void RaiseRemoteStorageStatusChanged(bool finalizedPublished)
        {
            try
            {
                PublishStatusChanged?.Invoke(this,
                    new PublishStatusChangedEventArgs(FixtureId, LastSequenceNumber, FixtureDataProvider.GetTotalEventsCount(FixtureId), finalizedPublished));
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when handling $" + nameof(PublishStatusChanged));
            }
        }

        private void RaiseRemoteStorageConnectionStateChanged(ConnectionState connectionState)
        {
            try
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(FixtureId, connectionState));
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when handling {0} of {1}", connectionState.ToString(), nameof(ConnectionStateChanged));
            }
        }

        private void RaiseRemoteStorageConnectionStateChanged(ConnectionState connectionState, ErrorType errorType, string errorMessage)
        {
            try
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(FixtureId, connectionState, errorType, errorMessage));
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when handling {0} of {1}", connectionState.ToString(), nameof(ConnectionStateChanged));
            }
        }

        /// <summary>
        /// The subclass hook runs before the public PublishStatusChanged event.
        /// </summary>
        private void NotifyRemoteStorageStatusChanged(bool finalizedPublished)
        {
            OnRemoteStorageStatusChanged(finalizedPublished);
            RaiseRemoteStorageStatusChanged(finalizedPublished);
        }

        protected virtual void OnRemoteStorageStatusChanged(bool finalizedPublished)
        {
        }

        private string GetFixtureMetaDataSerialized()
        {
            return Serialize(FixtureDataProvider.GetMetadata(FixtureId));
        }

        /// <summary>
        /// Passing typeof(T) makes TypeNameHandling.Auto compare the runtime type with the declared
        /// generic type.
        /// </summary>
        private static string Serialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value, typeof(T), SerializerSettings.RemoteStorageSerializerSettings);
        }
    }
}
