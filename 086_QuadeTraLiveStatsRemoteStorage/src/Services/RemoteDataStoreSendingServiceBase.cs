/*
 * Publishes one fixture's locally recorded events to a remote data store on a background task, one
 * fixture at a time. StartProcessing resets the per-fixture state and starts ProcessMessages.
 * ProcessMessages reads the remote fixture, creates it if it is absent, locks it with the machine
 * id as the lock key, then loops sending events in batches of up to 9 starting from
 * LastSequenceNumber. When no events are pending, the loop waits on a semaphore that
 * OnFixtureDataAdded releases. Once the finalization sequence number has been sent, it finalizes
 * the game remotely and exits. Failures become Disconnected connection-state events, progress is
 * reported through PublishStatusChanged, and StopProcessing cancels the work and clears the state.
 */
namespace QuadeTra.LiveStats.RemoteStorage.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using QuadeTra.LiveStats.Configuration;
    using QuadeTra.LiveStats.DataContracts.Events;
    using QuadeTra.LiveStats.LocalStorage.LocalGames;
    using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
    using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
    using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
    using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
    using QuadeTra.LiveStats.RemoteStorage.Clients;
    using QuadeTra.LiveStats.RemoteStorage.Exceptions;
    using QuadeTra.LiveStats.RemoteStorage.Models;
    using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
    using QuadeTra.LiveStats.RemoteStorage.Properties;

    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Base class for sending data to remote storage.
    /// </summary>
    public abstract class RemoteDataStoreSendingServiceBase : IRemoteDataStoreSendingService, INotifyPublishStatusChanged
    {
        /// <summary>
        /// Max batch size to send to remote storage.
        /// </summary>
        private const int MaxBatchSize = 9;

        #region Fields

        /// <summary>
        /// The event data mapper.
        /// </summary>
        protected readonly IEventDataMapper EventDataMapper;

        /// <summary>
        /// The fixture data provider with access to all the Events.
        /// </summary>
        protected readonly IFixtureDataProvider FixtureDataProvider;

        /// <summary>
        /// The logger.
        /// </summary>
        protected readonly ILogger<RemoteDataStoreSendingServiceBase> Logger;

        /// <summary>
        /// The remote data store client.
        /// </summary>
        protected readonly IResilientRemoteDataStoreClient Client;

        /// <summary>
        /// Supplies the value that StartProcessing stores in LockKey.
        /// </summary>
        protected readonly IMachineIdProvider MachineIdProvider;

        /// <summary>
        /// Read only in CreateFixture, to copy the local game's StreamKey onto the remote fixture.
        /// </summary>
        protected readonly ILocalGameRepository LocalGameRepository;

        /// <summary>
        /// Cancellation token.
        /// </summary>
        protected CancellationTokenSource Token;

        /// <summary>
        /// The fixture data cancellation token source.
        /// </summary>
        protected CancellationTokenSource FixtureDataToken;

        /// <summary>
        /// The machine id for the running fixture, sent with the get, create, lock, save-data,
        /// append, finalize and metadata requests; null while idle.
        /// </summary>
        protected string LockKey;

        /// <summary>
        /// The last sequence number.
        /// </summary>
        protected int LastSequenceNumber;

        /// <summary>
        /// The CachedFixture is being processed.
        /// </summary>
        private Task _processingTask;

        /// <summary>
        /// The event added semaphore.
        /// </summary>
        private SemaphoreSlim _eventAddedSemaphore;
        /// <summary>
        /// Last connection state reported by the client; null until the first report, so that first
        /// report is always forwarded.
        /// </summary>
        private ConnectionState? _connectionState;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [publish status changed].
        /// </summary>
        public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;

        /// <summary>
        /// Occurs when [connection state changed].
        /// </summary>
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;
        #endregion

        #region Constructors

        /// <summary>
        /// The constructor with all required dependency injected.
        /// </summary>
        /// <param name="logger">logger.</param>
        /// <param name="machineIdProvider">machine id provider.</param>
        /// <param name="fixtureDataProvider">The provider.</param>
        /// <param name="client">The client.</param>
        /// <param name="eventDataMapper">The event data mapper.</param>
        /// <param name="localGameRepository">The localGame repository mapper..</param>
        protected RemoteDataStoreSendingServiceBase(
            ILogger<RemoteDataStoreSendingServiceBase> logger,
            IMachineIdProvider machineIdProvider,
            IFixtureDataProvider fixtureDataProvider,
            IResilientRemoteDataStoreClient client,
            IEventDataMapper eventDataMapper,
            ILocalGameRepository localGameRepository)
        {
            this.Logger = logger;
            this.MachineIdProvider = machineIdProvider;

            this.FixtureDataProvider = fixtureDataProvider;
            this.Client = client;
            this.EventDataMapper = eventDataMapper;
            this.LocalGameRepository = localGameRepository;

            // Subscribed once here and never unsubscribed, so the handlers fire while idle too;
            // each handler filters on FixtureId.
            this.FixtureDataProvider.EventsAdded += this.OnFixtureDataAdded;
            this.FixtureDataProvider.MetadataUpdated += this.OnMetadataUpdated;
            this.Client.ConnectionStateChanged += OnConnectionStateChanged;
        }

        /// <summary>
        /// Forwards client connection changes only when they differ from the last one seen. For
        /// example, client reports Connected, Connected, Disconnected produce two
        /// ConnectionStateChanged events.
        /// </summary>
        private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs args)
        {
            if (_connectionState != args.ConnectionState)
            {
                _connectionState = args.ConnectionState;
                this.RaiseRemoteStorageConnectionStateChanged(args.ConnectionState);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating is being processed.
        /// </summary>
        protected bool IsProcessing { get; private set; }

        /// <summary>
        /// Gets the fixture id that being processed.
        /// </summary>
        protected string FixtureId { get; private set; }

        /// <summary>
        /// Set when GetFixture finds the fixture or CreateFixture succeeds, and reset in
        /// StopProcessing; OnMetadataUpdated requires it before sending metadata.
        /// </summary>
        protected bool FixtureExistsRemotely { get; private set; }

        /// <summary>
        /// True while the send loop runs and false again after FinalizeGame; it gates metadata
        /// updates from OnMetadataUpdated.
        /// </summary>
        protected bool EventsSendingStarted { get; private set; }

        /// <summary>
        /// Taken from the remote IsGameFinalized flag, or set after FinalizeGame succeeds; when
        /// true, CreateFixtureAndSendEvents sends nothing.
        /// </summary>
        protected bool FixtureFinalizedRemotely { get; private set; }

        #endregion

        /// <summary>
        /// Make a call to get fixture serving service to retrieve the uploaded fixture data.
        /// </summary>
        /// <returns>Returns json string of fixture.</returns>
        protected abstract string GetFixtureData();

        #region Methods

        /// <summary>
        /// Start processing live events and send them to Remote Data store.
        /// </summary>
        /// <param name="startingFixtureId">The starting fixture id.</param>
        /// <param name="lastPublishedEventSequenceNumber"></param>
        public void StartProcessing(string startingFixtureId, int? lastPublishedEventSequenceNumber = null)
        {
            // Restarting the same fixture is a no-op. A different fixture first stops the current
            // one, passing the current id so StopProcessing's id check passes.
            if (this.IsProcessing)
            {
                if (startingFixtureId == this.FixtureId) // Already processing `startingFixtureId` do nothing
                {
                    this.Logger.LogInformation("[{0}] RDS publishing already started.", startingFixtureId);
                    return;
                }

                // `startingFixtureId` should not be here before, stop processing existing fixture.
                this.StopProcessing(this.FixtureId);
            }

            this.FixtureId = startingFixtureId;
            this.LockKey = this.MachineIdProvider.GetMachineId();
            // Starts at the caller's value or 0; GetFixture may later replace it with the remote
            // event count.
            this.LastSequenceNumber = lastPublishedEventSequenceNumber ?? 0;
            this.Token = new CancellationTokenSource();
            this.FixtureDataToken = new CancellationTokenSource();
            // Initial count 0 makes the send loop block until a signal arrives. Max count 1
            // coalesces many event-added signals into one wake-up.
            this._eventAddedSemaphore = new SemaphoreSlim(0, 1);
            this.IsProcessing = true;
            // Connected is raised before any remote call has been made.
            this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Connected);
            // The token is passed to Task.Run, so a cancel issued before the task starts prevents
            // ProcessMessages from running at all.
            this._processingTask = Task.Run(() => this.ProcessMessages(), this.Token.Token);

            this.Logger.LogInformation("[{0}] RDS publishing started.", startingFixtureId);
        }

        /// <summary>
        /// Stop processing live events.
        /// </summary>
        /// <param name="stoppingFixtureId">The fixture id needed to be stopped. It should match with current fixture id being processed.</param>
        public void StopProcessing(string stoppingFixtureId)
        {
            // Stopping while idle does nothing.
            if (!this.IsProcessing)
            {
                return;
            }

            // A mismatched id throws and leaves the running fixture untouched.
            if (this.FixtureId != stoppingFixtureId)
            {
                throw new ArgumentException($"Attempted to stop processing RDS publishing for fixture id {stoppingFixtureId} while fixture id {this.FixtureId} was being processed", nameof(stoppingFixtureId));
            }

            // Token cancels the awaited remote calls and the semaphore wait. FixtureDataToken
            // cancels the fixture data and file uploads started from CreateFixture.
            this.Token.Cancel();

            this.FixtureDataToken.Cancel();
            
            this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected);

            try
            {
                // Waits at most one second. If Wait or Dispose throws, for example because the
                // task is still running or ended cancelled, the exception is swallowed and
                // shutdown continues.
                this._processingTask.Wait(1000);
                this._processingTask.Dispose();
            }
            catch
            {
                // Swallow any possible exception. Cancel Exception should be swallowed, other as well.
            }

            // Every per-fixture field is reset so that a later StartProcessing begins from a clean
            // state.
            this.Token.Dispose();
            this.FixtureDataToken.Dispose();
            this.Token = null;
            this.FixtureDataToken = null;
            this.FixtureId = null;
            this.LockKey = null;
            this.LastSequenceNumber = 0;
            this._processingTask = null;
            this._eventAddedSemaphore.Dispose();
            this._eventAddedSemaphore = null;
            this.IsProcessing = false;
            this.FixtureExistsRemotely = false;
            this.FixtureFinalizedRemotely = false;
            this.EventsSendingStarted = false;
            this.Logger.LogInformation("[{0}] RDS publishing stopped.", stoppingFixtureId);
        }

        /// <summary>
        /// Get last sent event for the fixture
        /// </summary>
        /// <param name="fixtureId">fixture id</param>
        /// <returns></returns>
        public RemoteStoreProgress GetRemoteStoreProgress(string fixtureId)
        {
            // LastAcknowledgedSequenceNumber is the local total event count for the given id.
            // LastSequenceNumber is the remote progress of whichever fixture is currently running.
            return new RemoteStoreProgress
            {
                FixtureId = fixtureId,
                LastAcknowledgedSequenceNumber = this.FixtureDataProvider.GetTotalEventsCount(fixtureId),
                LastSequenceNumber = this.LastSequenceNumber
            };
        }

        /// <summary>
        /// Top level of the background task, so no exception leaves it. Client failures map to
        /// Disconnected with Forbidden, Validation (shown with the unknown-error message), NotFound
        /// or Unknown. OperationCanceledException, from StopProcessing, ends the task silently.
        /// </summary>
        private async Task ProcessMessages()
        {
            try
            {
                await this.CreateFixtureAndSendEvents();
            }
            catch (ForbiddenException fex)
            {
                this.Logger.LogError(fex, "[{0}] Authentication failed or Lock keys mismatch occurred when publishing", this.FixtureId);
                this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Forbidden, Resource.Error_Forbidden);
            }
            catch (ValidationException vex)
            {
                this.Logger.LogError(vex, "[{0}] Validation failed when publishing", this.FixtureId);
                this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Validation, Resource.Error_Unknown);
            }
            catch (NotFoundException nfex)
            {
                this.Logger.LogError(nfex, "[{0}] Fixture was not found when publishing", this.FixtureId);
                this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.NotFound, Resource.Error_NotFound);
            }
            catch (OperationCanceledException)
            {
                // Swallow exception
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex, "[{0}] Unhandled exception occurred when publishing", this.FixtureId);
                this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Unknown, Resource.Error_Unknown);
            }
        }

        private async Task CreateFixtureAndSendEvents()
        {
            // First getting fixture metadata
            var remoteFixtureDto = await this.GetFixture();
            // The local event count is compared with the remote count before anything is written
            // remotely.
            var totalEventsCount = this.FixtureDataProvider.GetTotalEventsCount(this.FixtureId);

            // The comparison is false when no remote fixture exists. For example, remote 12 and
            // local 10 reports Forbidden and stops before any create or lock.
            if (remoteFixtureDto?.EventCount > totalEventsCount)
            {
                this.Logger.LogError(
                    "RDS contains more data than local machine for fixture id {FixtureId}. " +
                    "Local events count: {LocalEventsCount}. RDS events count {RemoteEventCount}.",
                    this.FixtureId, totalEventsCount, remoteFixtureDto.EventCount);
                this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Forbidden, Resource.Error_Forbidden);
                return;
			}

            // An already finalized fixture only reports finalized status; no lock is taken and
            // nothing is sent.
            if (this.FixtureFinalizedRemotely)
            {
                // No need to send events or fixture. Game is already finalized.
                this.NotifyRemoteStorageStatusChanged(true);
                return;
            }

            if (!this.FixtureExistsRemotely)
            {
                // The fixture is created only when GetFixture found none.
                await this.CreateFixture();
            }

            // Reports current, unfinalized progress before the lock is requested.
            this.NotifyRemoteStorageStatusChanged(false);
            // The lock must be taken before sending; a ForbiddenException from the client ends
            // processing in ProcessMessages.
            await this.LockFixture();
            await this.HandleEventsSendingAndFinalizing();
        }

        private async Task<FixtureDto> GetFixture()
        {
            // The request carries the lock key, so the response can tell whether this machine
            // holds the lock.
            var getFixtureResponse = await this.Client.GetFixture(
                new GetFixtureRequest { FixtureId = this.FixtureId, LockKey = this.LockKey },
                null,
                this.Token.Token);

            // A null response or null Fixture means the fixture is absent; the flags then stay
            // false.
            if (getFixtureResponse?.Fixture != null)
            {
                this.FixtureExistsRemotely = true;
                this.FixtureFinalizedRemotely = getFixtureResponse.Fixture.IsGameFinalized;
                // A finalized fixture with no known progress adopts the remote count, e.g. started
                // with null and remote 40 gives 40. Otherwise the remote count is adopted only
                // when this machine's key holds the lock. For example, started with 25 while
                // another key holds a lock at 30 keeps 25.
                if (getFixtureResponse.Fixture.IsGameFinalized && this.LastSequenceNumber == 0)
                {
                    this.LastSequenceNumber = getFixtureResponse.Fixture.EventCount;
                }
                else
                {
                    this.LastSequenceNumber =  getFixtureResponse.Fixture.IsFixtureLockedByGivenKey
                        ? getFixtureResponse.Fixture.EventCount
                        : this.LastSequenceNumber; // Keeping LastSeqNumber as is, will we get this case when machine restarts
                }
            }

            return getFixtureResponse?.Fixture;
        }

        private async Task CreateFixture()
        {
            // StreamKey is null when the local repository has no game for this fixture.
            var game = LocalGameRepository.Get(this.FixtureId);
            var createFixtureRequest = new CreateFixtureRequest
            {
                FixtureId = this.FixtureId,
                LockKey = this.LockKey,
                Metadata = this.FixtureDataProvider.GetMetadata(this.FixtureId),
                StreamKey = game?.StreamKey
            };

            // Awaited with Token, so the fixture must exist before FixtureExistsRemotely is set
            // and before the data and file uploads that depend on it.
            await this.Client.CreateFixture(createFixtureRequest, null, this.Token.Token);
            this.FixtureExistsRemotely = true;
            // GetFixtureData is supplied by the subclass; a null result skips the upload.
            this.SaveFixtureData(this.GetFixtureData(), this.FixtureDataToken.Token);
            this.SaveFixtureFiles(this.FixtureDataToken.Token);
        }

        private async Task LockFixture()
        {
            await this.Client.Lock(new LockRequest
            {
                FixtureId = this.FixtureId,
                LockKey = this.LockKey
            }, null, this.Token.Token);
        }

        /// <summary>
        /// Save fixture Data.
        /// </summary>
        /// <param name="fixtureData">The Fixture serving service.</param>
        /// <param name="cancellationToken">cancellation token.</param>
        protected void SaveFixtureData(string fixtureData, CancellationToken cancellationToken)
        {
            if (fixtureData == null)
            {
                return;
            }

            // The SaveFixtureData call's task is not awaited, so event sending continues without
            // waiting for the upload; it stops only through the token passed in.
            var saveFixtureDataRequest = new SaveFixtureDataRequest
            {
                FixtureId = this.FixtureId,
                LockKey = this.LockKey,
                Data = fixtureData,
            };

            // we don't need to wait for it's result. and send events too.
            this.Client.SaveFixtureData(saveFixtureDataRequest, null, cancellationToken);
        }

        /// <summary>
        /// Save fixture files.
        /// </summary>
        /// <param name="cancellationToken">cancellation token</param>
        protected virtual void SaveFixtureFiles(CancellationToken cancellationToken)
        {
        }

        /// <summary>
        /// Save fixture file.
        /// </summary>
        /// <param name="fileId">the file id.</param>
        /// <param name="fileBase64">The file base 64.</param>
        /// <param name="metadata">metadata.</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns> async task. </returns>
        protected async Task SaveFixtureFile(string fileId, string fileBase64, string metadata, CancellationToken cancellationToken)
        {
            // Unlike SaveFixtureData, this request carries no lock key. The call is awaited with
            // the caller's token, so its failures reach the caller.
            var saveFixtureDataRequest = new SaveFixtureFileRequest
            {
                FixtureId = this.FixtureId,
                File = new FileDto
                {
                    Payload = fileBase64,
                    FileId = fileId,
                    Metadata = metadata
                }
            };

            await this.Client.SaveFixtureFile(saveFixtureDataRequest, null, cancellationToken);
        }

        /// <summary>
        /// Awaited with the caller's token, so failures reach the caller; no lock key is sent.
        /// </summary>
        protected async Task DeleteFixtureFile(string fileId, CancellationToken cancellationToken)
        {
            var saveFixtureDataRequest = new DeleteFixtureFileRequest
            {
                FixtureId = this.FixtureId,
                FileId = fileId
            };

            await this.Client.DeleteFixtureFile(saveFixtureDataRequest, null, cancellationToken);
        }

        private async Task HandleEventsSendingAndFinalizing()
        {
            // Exits on cancellation, after finalizing, or after a gap or validation failure; other
            // exceptions propagate to ProcessMessages.
            while (!this.Token.IsCancellationRequested)
            {
                // Set on every pass so that metadata updates are allowed while sending.
                this.EventsSendingStarted = true;
                // Fetches up to 9 events relative to LastSequenceNumber, which SendMessages
                // advances after each accepted batch.
                Event[] eventsToSend = this.FixtureDataProvider.GetEvents(this.FixtureId, this.LastSequenceNumber, MaxBatchSize);

                if (eventsToSend.Length == 0)
                {
                    // With nothing left to send, finalization happens only once the finalization
                    // event has been acknowledged.
                    if (this.ShouldFinalizeMatchInRemoteDataStore())
                    {
                        await this.FinalizeGame();
                        break;
                    }
                    
                    // Sleeps until OnFixtureDataAdded releases the semaphore. Cancellation throws
                    // OperationCanceledException, which ends the task quietly.
                    await this._eventAddedSemaphore.WaitAsync(this.Token.Token);
                }
                else
                {
                    // Gap and validation failures stop the loop here with a Disconnected state;
                    // the task then ends normally.
                    try
                    {
                        await this.SendMessages(eventsToSend);
                    }
                    catch (GapInSequenceException gap)
                    {
                        this.Logger.LogError(gap, "[{0}] Gap in sequence exception occurred when publishing.", this.FixtureId);
                        this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.SequenceMisaligned, Resource.Error_SequenceMisaligned);
                        break;
                    }
                    catch (ValidationException vex)
                    {
                        this.Logger.LogError(vex, "[{0}] Validation exception occurred when publishing.", this.FixtureId);
                        this.RaiseRemoteStorageConnectionStateChanged(ConnectionState.Disconnected, ErrorType.Validation, Resource.Error_Unknown);
                        break;
                    }

                    // Checked after each batch, so the batch containing the finalization event
                    // leads straight to FinalizeGame without waiting for another signal.
                    if (this.ShouldFinalizeMatchInRemoteDataStore())
                    {
                        await this.FinalizeGame();
                        break;
                    }
                }
            }
        }

        private bool ShouldFinalizeMatchInRemoteDataStore()
        {
            // A null finalization sequence number never equals the int, so no finalization happens
            // before one exists. Example: finalization event 57, LastSequenceNumber 57 and the
            // match finalized gives true.
            return this.FixtureDataProvider.GetFinalizationEventSeqNo(this.FixtureId) == this.LastSequenceNumber
                   && this.FixtureDataProvider.IsMatchFinalized(this.FixtureId);
        }

        private async Task SendMessages(IEnumerable<Event> events)
        {
            // The mapper builds the append request from the batch and the lock key.
            var request = this.EventDataMapper.GetAppendEventRequest(this.FixtureId, events, this.LockKey);
            var response = await this.Client.AppendEvents(request, null, this.Token.Token);

            // On a gap, LastSequenceNumber is left unchanged.
            if (response.GapInSequence)
            {
                throw new GapInSequenceException();
            }

            // Adopts the remote's last valid number, which can be lower than the last event sent.
            // For example, sending 10 through 18 with a reply of 15 makes the next GetEvents call
            // use 15.
            this.LastSequenceNumber = response.LastValidSequenceNo;
            this.NotifyRemoteStorageStatusChanged(false);
        }

        private async Task FinalizeGame()
        {
            // EventCount falls back to 0 when no finalization sequence number exists.
            var request = new FinalizeGameRequest
            {
                FixtureId = this.FixtureId,
                EventCount = this.FixtureDataProvider.GetFinalizationEventSeqNo(this.FixtureId).GetValueOrDefault(),
                LockKey = this.LockKey
            };

            // Awaited, so the finalized notification and flags change only after the remote
            // accepts finalization.
            await this.Client.FinalizeGame(request, null, this.Token.Token);
            this.NotifyRemoteStorageStatusChanged(true);
            // Pushes the final metadata after finalization; its task is not awaited.
            this.UpdateFixtureMetadata();
            // Clearing EventsSendingStarted and setting FixtureFinalizedRemotely make
            // OnMetadataUpdated ignore later changes.
            this.EventsSendingStarted = false;
            this.FixtureFinalizedRemotely = true;
        }

        /// <summary>
        /// Updates fixture metadata
        /// </summary>
        protected void UpdateFixtureMetadata()
        {
            // Called from FinalizeGame and from OnMetadataUpdated. The client call's task is not
            // awaited, so a metadata update never delays event sending.
            var updateFixtureRequest = new UpdateFixtureRequest
            {
                FixtureId = this.FixtureId,
                LockKey = this.LockKey,
                Metadata = this.FixtureDataProvider.GetMetadata(this.FixtureId)
            };

            this.Client.UpdateFixtureMetadata(updateFixtureRequest, null, this.Token.Token);
        }

        /// <summary>
        /// Checks whether match has been started for a particular fixture.
        /// </summary>
        /// <returns> Returns true if match started otherwise false.</returns>
        protected bool IsMatchStarted()
        {
            // Reads the local provider, not the remote store.
            return this.FixtureDataProvider.IsMatchStarted(this.FixtureId);
        }

        /// <summary>
        /// Called when data is added.
        /// </summary>
        /// <param name="sender">The sender of data added.</param>
        /// <param name="args">Event args.</param>
        private void OnFixtureDataAdded(object sender, EventsAddedArgs args)
        {
            // Events for other fixtures, or any event while idle (FixtureId null), are ignored.
            if (this.FixtureId != args.FixtureId)
            {
                return;
            }

            // Reports progress with the current finalized flag, then wakes the send loop to fetch
            // the new events.
            this.NotifyRemoteStorageStatusChanged(this.FixtureFinalizedRemotely);
            this.ReleaseEventsAddedSemaphore();
        }

        private void OnMetadataUpdated(object sender, MetadataUpdatedEventArgs e)
        {
            // Metadata is pushed only while this fixture exists remotely, is not yet finalized and
            // the send loop has started. Earlier changes travel with CreateFixture, and later ones
            // with FinalizeGame.
            if (this.FixtureId != e.FixtureId)
            {
                return;
            }

            if (!this.FixtureExistsRemotely)
            {
                return;
            }

            if (this.FixtureFinalizedRemotely)
            {
                return;
            }

            if (!this.EventsSendingStarted)
            {
                return;
            }

            this.UpdateFixtureMetadata();
        }

        /// <summary>
        /// Released events added semaphore.
        /// </summary>
        private void ReleaseEventsAddedSemaphore()
        {
            // Releasing at count 1 would exceed the maximum of 1 and throw SemaphoreFullException.
            // One pending signal is enough, because the loop drains all pending events in batches.
            if (this._eventAddedSemaphore.CurrentCount == 0)
            {
                this._eventAddedSemaphore.Release();
            }
        }

        /// <summary>
        /// Raises the remote storage status changed.
        /// </summary>
        /// <param name="finalizedPublished">if set to <c>true</c> [finalized published].</param>
        private void RaiseRemoteStorageStatusChanged(bool finalizedPublished)
        {
            // Subscriber exceptions are logged and not rethrown, so a failing handler cannot end
            // the background loop.
            try
            {
                // Sends the fixture id, the remote-acknowledged sequence number, the local total
                // event count and the finalized flag.
                PublishStatusChanged?.Invoke(
                    this,
                    new PublishStatusChangedEventArgs(
                        this.FixtureId,
                        this.LastSequenceNumber,
                        this.FixtureDataProvider.GetTotalEventsCount(this.FixtureId),
                        finalizedPublished));
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex, "Error when handling $PublishStatusChanged");
            }
        }

        /// <summary>
        /// Used for plain state changes with no error detail.
        /// </summary>
        private void RaiseRemoteStorageConnectionStateChanged(ConnectionState connectionState)
        {
            try
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(this.FixtureId, connectionState));
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex, "Error when handling {0} of {1}", connectionState, nameof(ConnectionStateChanged));
            }
        }

        /// <summary>
        /// Used on failure paths; it adds the error type and a resource message for display.
        /// </summary>
        private void RaiseRemoteStorageConnectionStateChanged(
            ConnectionState connectionState,
            ErrorType errorType,
            string errorMessage)
        {
            try
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(this.FixtureId, connectionState, errorType, errorMessage));
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex, "Error when handling {0} of {1}", connectionState, nameof(ConnectionStateChanged));
            }
        }

        /// <summary>
        /// Notify remote storage status, about whether fixture finalized.
        /// </summary>
        /// <param name="finalizedPublished">if set to <c>true</c> finalization published.</param>
        private void NotifyRemoteStorageStatusChanged(bool finalizedPublished)
        {
            // The subclass hook runs before subscribers are notified.
            this.OnRemoteStorageStatusChanged(finalizedPublished);
            this.RaiseRemoteStorageStatusChanged(finalizedPublished);
        }

        /// <summary>
        /// On remote storage status changed.
        /// Sub classes can override it.
        /// </summary>
        /// <param name="finalizedPublished">if set to <c>true</c> [finalized published].</param>
        protected virtual void OnRemoteStorageStatusChanged(bool finalizedPublished)
        {
        }

        #endregion
    }
}
