/*
 * Keeps a per-fixture LiveStreamValue up to date from volleyball domain events and from shared
 * action-log and scoreboard notifications, and sends its sequenced action messages to a warehouse
 * live-stream server through one ILiveStreamClient at a time. Dispatched events are applied by
 * runtime overload resolution under a lock on the fixture's value, and any messages after the
 * client's last sent id are then sent. The client is created on demand by Connect, rebootstrap or
 * post-game submit, and is replaced when a different fixture needs one. Client callbacks become
 * LiveStreamStatusChanged and LiveStreamProgressChanged events, and acknowledged ids are saved to
 * the publish-status repository. Post-game edits are sent synchronously, and the caller blocks
 * until they are confirmed or a timeout is thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.Interruption;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.ScoreReliability;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation
{
    public class LiveStreamAggregator : ReadModelAggregatorBase<LiveStreamValue>, ILiveStreamController
    {
        private readonly ILiveStreamClientFactory _liveStreamClientFactory;

        private readonly ILiveStreamConnection _liveStreamConnection;

        private readonly ILiveStreamPublishStatusRepository<LiveStreamPublishStatus>
            _liveStreamPublishStatusRepository;

        private readonly LiveStats.LocalStorage.LocalGames.ILocalGameRepository<LocalStorage.LocalGame>
            _localGamesRepository;

        private readonly ISharedActionAggregator _sharedActionAggregator;
        /// <summary>
        /// The single client shared by all fixtures. GetLiveStreamClient disposes it when a
        /// different fixture asks, so at most one fixture streams at a time. A null value means no
        /// connection has been requested.
        /// </summary>
        private ILiveStreamClient _liveStreamClient;

        /// <summary>
        /// Count of SubmitPostGameEdits calls still running. It is changed only through
        /// Interlocked, so IsSubmitPostGameEditsInProgress can read it from any thread.
        /// </summary>
        private long _submitPostGameEditsInProgressCount;

        public LiveStreamAggregator(IEventStreamSubscriber eventStreamSubscriber,
            ILiveStreamConnection liveStreamConnection,
            ILiveStreamClientFactory liveStreamClientFactory,
            ILiveStreamPublishStatusRepository<LiveStreamPublishStatus> liveStreamPublishStatusRepository,
            ISharedActionAggregator sharedActionAggregator,
            LiveStats.LocalStorage.LocalGames.ILocalGameRepository<LocalStorage.LocalGame> localGamesRepository)
            : base(eventStreamSubscriber)
        {
            _liveStreamConnection = liveStreamConnection;
            _liveStreamClientFactory = liveStreamClientFactory;
            _liveStreamPublishStatusRepository = liveStreamPublishStatusRepository;
            _sharedActionAggregator = sharedActionAggregator;
            _localGamesRepository = localGamesRepository;

            // shared actions aggregator handlers
            sharedActionAggregator.GameSetupEvents.TeamPlayersUpdated += GameSetup_OnTeamPlayersUpdated;
            // These shared-aggregator handlers only update the fixture's value and send nothing.
            // The new messages go out on the next dispatched event, resend request or post-game
            // submit.
            sharedActionAggregator.GameActionsEvents.ActionAddedAfter += ActionLog_OnActionAdded;
            sharedActionAggregator.GameActionsEvents.ActionUpdated += ActionLog_OnActionUpdated;
            sharedActionAggregator.GameActionsEvents.ActionDeleted += ActionLog_OnActionDeleted;
            sharedActionAggregator.ScoreboardEvents.ScoreboardUpdated += Scoreboard_OnScoreboardUpdated;
            sharedActionAggregator.ScoreboardEvents.EndedGamesetsUpdated += Scoreboard_OnEndedGamesetsUpdated;


            // LiveStream aggregator handlers
            Dispatcher.Register<VolleyballEvent>(this, HandleEvent);
        }

        public event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;

        public event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

        public int GetLastSequenceId(string fixtureId)
        {
            // The lock on the fixture's value is the same one HandleEvent and SubmitPostGameEdits
            // hold, so readers never see a value halfway through an update.
            var livestreamValue = GetOrCreateAggregatedValue(fixtureId);

            lock (livestreamValue)
            {
                return livestreamValue.LastSequenceId;
            }
        }

        public IdMessageBase[] GetActionMessagesFromSequenceId(string fixtureId, int messageSequenceId,
            bool includePostGameMessages = false)
        {
            var livestreamValue = GetOrCreateAggregatedValue(fixtureId);

            lock (livestreamValue)
            {
                // Calls from here leave out post-game messages unless includePostGameMessages is
                // set. Only SubmitPostGameEdits passes true.
                return livestreamValue.GetActionMessagesFromSequenceId(messageSequenceId, includePostGameMessages);
            }
        }

        private void HandleEvent(VolleyballEvent @event)
        {
            try
            {
                var livestreamValue = GetOrCreateAggregatedValue(@event.FixtureId);

                lock (livestreamValue)
                {
                    // The dynamic cast makes overload resolution happen at runtime against the
                    // event's real type. A GamesetStartedEvent reaches the GamesetStartedEvent
                    // overload, and any type without its own overload falls back to the no-op
                    // VolleyballEvent overload.
                    ApplyEvent((dynamic) @event, livestreamValue);

                    if (!livestreamValue.CanPublishToLiveStream())
                    {
                        return;
                    }

                    // No client is forced into existence here. If nobody has called Connect, or a
                    // rebootstrap has not connected, the event only updates the value and nothing
                    // is sent.
                    var liveStreamClient = GetLiveStreamClient(livestreamValue.FixtureId);

                    if (liveStreamClient == null)
                    {
                        return;
                    }

                    // Sending starts just after the client's last sent id. For example, if
                    // LastSentMessageId is 41, messages from 42 onward are sent, so nothing
                    // already sent goes out again.
                    var messages = livestreamValue.GetActionMessagesFromSequenceId(liveStreamClient.LastSentMessageId + 1);

                    liveStreamClient.SendMessages(messages);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so one bad event does not stop the
                // dispatcher from delivering later ones.
                Logger.Error(ex, "Error consuming event: {0}.", @event.GetType().Name);
            }
        }

        /// <summary>
        /// This is the fallback chosen by the dynamic dispatch in HandleEvent for event types that
        /// have no more specific overload.
        /// </summary>
        private static void ApplyEvent(VolleyballEvent @event, LiveStreamValue livestreamValue)
        {
            // ignore others events 
        }

        private static void ApplyEvent(GameDetailsUpdatedEvent @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.UpdateAttendance(@event.GameDetails.Attendance);
            livestreamValue.UpdateGameDetails(@event.GameDetails.IsNeutralVenue, @event.GameDetails.IsConferenceGame);
        }

        private static void ApplyEvent(RulesetUpdatedEvent @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.UpdateRuleset(@event.Ruleset);
        }

        private static void ApplyEvent(TeamDetailsUpdatedEventV2 @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.UpdateTeamDetails(@event.TeamOneDetails, @event.TeamTwoDetails);
        }

        private void GameSetup_OnTeamPlayersUpdated(object sender, TeamPlayersUpdatedEventArgs e)
        {
            // IsDomainUpdate false marks a roster change that did not come from a domain event.
            // Only domain updates reach the live-stream value.
            if (!e.IsDomainUpdate)
            {
                // ignore not user updates
                return;
            }

            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            livestreamValue.UpdatePlayers(e.TeamOnePlayers, e.TeamTwoPlayers);
        }

        private static void ApplyEvent(OfficialsUpdatedEventV2 @event,
            LiveStreamValue livestreamValue)
        {
            livestreamValue.UpdateOfficials(@event.Officials);
        }

        private static void ApplyEvent(SetupConfirmedEvent @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.StartPregame(@event.UtcEventTime);
        }

        private static void ApplyEvent(GamesetInitializedEvent @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.InitializeGameset(@event.GamesetNumber, @event.UtcEventTime);
        }

        private static void ApplyEvent(GamesetStartedEvent @event, LiveStreamValue livestreamValue)
        {
            livestreamValue.StartGameset(@event.UtcEventTime);
        }

        private static void ApplyEvent(MatchStartedEvent @event,
            LiveStreamValue livestreamValue)
        {
            livestreamValue.StartGame(@event.UtcEventTime);
        }

        private static void ApplyEvent(InterruptedGameEvent @event,
            LiveStreamValue livestreamValue)
        {
            livestreamValue.InterruptGame(@event.InterruptionType, @event.UtcEventTime);
        }

        private static void ApplyEvent(ScoreReliabilityChangedEvent @event,
            LiveStreamValue livestreamValue)
        {
            livestreamValue.SetScoreReliability(@event.ScoreReliabilityType, @event.UtcEventTime);
        }
        
        private void ActionLog_OnActionAdded(object sender, GameActionAddedEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            // Added and updated actions both go through AddOrUpdateGameAction, so an update for an
            // action the value has not seen yet is stored as a new one.
            livestreamValue.AddOrUpdateGameAction(e.GameAction, e.EventTimeUtc);
        }

        private void ActionLog_OnActionUpdated(object sender, GameActionUpdatedEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            livestreamValue.AddOrUpdateGameAction(e.GameAction, e.EventTimeUtc);
        }

        private void ActionLog_OnActionDeleted(object sender, GameActionDeletedEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            // A deletion passes the action's id and type rather than the whole action.
            livestreamValue.DeleteGameAction(e.GameAction.Id, e.GameAction.Type, e.EventTimeUtc);
        }

        private void Scoreboard_OnScoreboardUpdated(object sender, ScoreUpdatedEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            livestreamValue.SetCurrentScore(e.Score.TeamOneScore, e.Score.TeamTwoScore);
        }

        private void Scoreboard_OnEndedGamesetsUpdated(object sender, EndedGamesetsUpdatedEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            livestreamValue.SetEndedGamesets(e.GamesetScoreResult);
        }

        protected override void AfterRebootstrap(string fixtureId, LiveStreamValue aggregatedValue)
        {
            // If the game is ready for streaming & not yet finalized, then ensure the LiveStream client is created
            // and the connection with the warehouse server is initiated.

            // This is to handle a race condition scenario where the game is not finalized before the
            // app was closed (power failure?) PLUS it was not possible to set the game as FinalManual (because internet was down).
            // Later when the device comes back with internet connection & restart of the app, the
            // LiveStream client won't be able to automatically connect because the GameFinalized event will not revisit 
            // here during rebootstrapping (since the game is not finalized anymore).
            // So we connect here to restore the connection with the warehouse server.
            if (!aggregatedValue.CanPublishToLiveStream())
            {
                // Games that cannot publish never get a client during rebootstrap.
                return;
            }

            // The live stream is restored below only for games not in the Finalized state.
            if (aggregatedValue.GameState == Domain.Shared.GameState.Finalized)
            {
                return;
            }

            // If the game is added from the Remote Scouts list, then it's already streamed by the remote scout device
            // and we don't want to stream on this device.
            var localGame = _localGamesRepository.Get(fixtureId);

            // This uses the result of Get without a null check, so every fixture that reaches this
            // point is expected to have a local game record.
            if (localGame.IsRemoteGame)
            {
                return;
            }

            // This prevents automatic rebootstrapping of the live stream and puts the game into "resting" state,
            // so no streaming is done.

            var liveStreamStatus = _liveStreamPublishStatusRepository.Get(fixtureId);

            // The comparison is lifted over a nullable value. With no stored status it yields
            // false and the client is created. For example, an acknowledged id of 120 with
            // GameCompleteMessageId 120 returns here, and 119 goes on to connect.
            if (liveStreamStatus?.LastAcknowledgedMessageId >= aggregatedValue.GameCompleteMessageId)
            {
                return;
            }

            // The resend handler is bound here, so after a restart the server can ask for missed
            // messages again.
            GetLiveStreamClient(fixtureId, true);
        }

        protected override LiveStreamValue CreateAggregatedValue(string fixtureId)
        {
            // Each value gets the shared action aggregator.
            return new LiveStreamValue(fixtureId, _sharedActionAggregator);
        }

        private ILiveStreamClient GetLiveStreamClientWithoutResending(string fixtureId)
        {
            // If a client for this fixture already exists, it is returned as it is, so a resend
            // handler bound earlier stays attached. Only a newly created client is left without
            // one.
            var client = GetLiveStreamClient(fixtureId, true /*force create*/, false /*don't bind resending*/);

            // A client that does not authenticate within 10 seconds fails the submit, so the
            // caller's fixture lock is released.
            if (!WaitForAuthentication(client, TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException("Could not authenticate with the warehouse in 10 seconds.");
            }

            return client;
        }

        private ILiveStreamClient GetLiveStreamClient(string fixtureId, bool forceCreate = false,
            bool bindMessageResending = true)
        {
            // A client left over from another fixture is disposed first, even when forceCreate is
            // false. In that case the call returns null.
            if (_liveStreamClient != null && _liveStreamClient.FixtureId != fixtureId)
            {
                DisposeLiveStreamClient();
            }

            // When forceCreate is false, the current client is returned, or null if there is none.
            // Event-driven sending never opens a connection by itself.
            if (_liveStreamClient != null || !forceCreate)
            {
                return _liveStreamClient;
            }

            Logger.Debug("Creating LiveStreamClient for Fixture ID: {0}", fixtureId);

            _liveStreamClient = _liveStreamClientFactory.CreateClient(_liveStreamConnection, fixtureId);
            // Each handler bound here, except OutgoingMessagesQueued, has a matching removal in
            // DisposeLiveStreamClient.
            _liveStreamClient.Connected += LiveStreamClientConnected;
            _liveStreamClient.Disconnected += LiveStreamClientDisconnected;
            _liveStreamClient.Connecting += LiveStreamClientConnecting;
            _liveStreamClient.OutgoingMessagesQueued += LiveStreamClientOnOutgoingMessagesQueued;
            _liveStreamClient.MessageAcknowledged += LiveStreamClientMessageAcknowledged;
            if (bindMessageResending)
            {
                Logger.Debug("Binding message resending requested handler...");
                _liveStreamClient.MessageResendingRequested += LiveStreamClientMessageResendingRequested;
            }

            // The shared connection is started after the client and its handlers exist, so
            // callbacks from the first connect find their handlers bound.
            _liveStreamConnection.Start();

            return _liveStreamClient;
        }

        private void LiveStreamClientOnOutgoingMessagesQueued(object sender, FixtureMessageEventArgs e)
        {
            var liveStreamClient = (ILiveStreamClient) sender;

            // The queued message id is reported as sent, and the client's LastConfirmedMessageId
            // is reported as acknowledged.
            OnLiveStreamProgressChanged(e.FixtureId, e.MessageId, liveStreamClient.LastConfirmedMessageId);
        }

        private void LiveStreamClientMessageAcknowledged(object sender, FixtureMessageEventArgs e)
        {
            // The acknowledged id is saved before progress is raised. GetPublishProgress and
            // AfterRebootstrap read this stored id, not the client's.
            UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId);

            var liveStreamClient = (ILiveStreamClient) sender;

            // Send notification with the new progress
            OnLiveStreamProgressChanged(e.FixtureId, liveStreamClient.LastSentMessageId, e.MessageId);
        }

        private void UpdateLastAcknowledgedMessageId(string fixtureId, int messageId)
        {
            // The record is built fresh with only these two fields set before it is stored.
            var publishStatus = new LiveStreamPublishStatus
            {
                FixtureId = fixtureId,
                LastAcknowledgedMessageId = messageId
            };

            _liveStreamPublishStatusRepository.Store(publishStatus);
        }

        private void OnLiveStreamProgressChanged(string fixtureId, int lastSentMessageId, int lastAcknowledgedMessageId)
        {
            // The null-conditional call means progress is dropped when no one is subscribed.
            LiveStreamProgressChanged?.Invoke(this,
                new LiveStreamProgressChangedEventArgs(fixtureId,
                    new LiveStreamProgress(lastSentMessageId, lastAcknowledgedMessageId)));
        }

        private void DisposeLiveStreamClient()
        {
            if (_liveStreamClient == null)
            {
                return;
            }

            // Handlers are removed before Dispose so the old client cannot raise events into this
            // aggregator while it shuts down.
            Logger.Debug("Disposing LiveStreamClient for Fixture ID: {0}", _liveStreamClient.FixtureId);

            try
            {
                _liveStreamClient.Connected -= LiveStreamClientConnected;
                _liveStreamClient.Disconnected -= LiveStreamClientDisconnected;
                _liveStreamClient.Connecting -= LiveStreamClientConnecting;
                _liveStreamClient.MessageResendingRequested -= LiveStreamClientMessageResendingRequested;
                _liveStreamClient.MessageAcknowledged -= LiveStreamClientMessageAcknowledged;
                _liveStreamClient.Dispose();
            }
            finally
            {
                // The field is cleared in finally, so a failing Dispose still leaves no stale
                // client behind for GetLiveStreamClient to reuse.
                _liveStreamClient = null;
            }
        }

        /// <summary>
        /// A nonzero value means at least one post-game submit is still between its Increment and
        /// its Decrement.
        /// </summary>
        public bool IsSubmitPostGameEditsInProgress => Interlocked.Read(ref _submitPostGameEditsInProgressCount) != 0;

        public void SubmitPostGameEdits(string fixtureId)
        {
            var current = Interlocked.Read(ref _submitPostGameEditsInProgressCount);
            // Overlapping calls are logged and still allowed to run. They take turns on the
            // fixture lock below.
            if (current != 0)
            {
                Logger.Warn(
                    "SubmitPostGameEdits method called for the Fixture {0}, but previous call(s) not finished (counter: {1}).",
                    fixtureId, current);
            }

            // The incremented value doubles as a call number in the log lines, the #n shown after
            // the fixture id.
            current = Interlocked.Increment(ref _submitPostGameEditsInProgressCount);

            try
            {
                Logger.Info("Submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})",
                    fixtureId, current);

                var livestreamValue = GetOrCreateAggregatedValue(fixtureId);

                // The lock is held through authentication and the whole acknowledgement wait, up
                // to about 15 minutes. During that time HandleEvent and resend requests for this
                // fixture wait.
                lock (livestreamValue)
                {
                    var liveStreamClient = GetLiveStreamClientWithoutResending(fixtureId);

                    var messages =
                        livestreamValue.GetActionMessagesFromSequenceId(liveStreamClient.LastConfirmedMessageId + 1, true);

                    if (messages.Length == 0)
                    {
                        Logger.Debug("No post-game edit messages to submit for fixture {0} (#{1}).",
                            fixtureId, current);
                        // Returning inside try still runs finally, so the counter is decremented
                        // on this path too.
                        return;
                    }

                    Logger.Debug("Sending {0} message(s) for fixture {1} (#{2})...", messages.Length, fixtureId,
                        current);
                    // Messages are taken to be in ascending id order, so the last element's id is
                    // the one whose confirmation covers the whole batch.
                    var lastMessageId = messages[messages.Length - 1].MessageId;

                    liveStreamClient.SendMessages(messages);

                    // Wait for message acknowledgement
                    Logger.Debug("Waiting for the messages to be acknowledged... [Fixture {0} (#{1})]",
                        fixtureId, current);
                    var startedTimeUtc = DateTime.UtcNow;

                    var iterations = 15 * 60; // ~15 minutes

                    bool acknowledged;

                    do
                    {
                        // The loop waits one second before each check and allows 900 checks. For
                        // example, a confirmation that arrives after 3.5 seconds is seen on the
                        // fourth check.
                        iterations--;

                        Task.Delay(TimespanExtensions.Seconds(1)).Wait();

                        acknowledged = liveStreamClient.LastConfirmedMessageId >= lastMessageId;
                    } while (!acknowledged && iterations > 0);

                    if (acknowledged)
                    {
                        Logger.Debug("All messages acknowledged. [Fixture {0} (#{1})]", fixtureId, current);
                        return;
                    }

                    var elapsedTime = DateTime.UtcNow - startedTimeUtc;
                    // The timeout propagates to the caller after finally has decremented the
                    // counter. elapsedTime is measured from the first send, not from the start of
                    // the call.
                    throw new TimeoutException(
                        $"Acknowledgment didn't not received for all {messages.Length} sent message(s) in {elapsedTime.TotalSeconds} s");
                }
            }
            finally
            {
                Logger.Info("Finished submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})",
                    fixtureId, current);

                Interlocked.Decrement(ref _submitPostGameEditsInProgressCount);
            }
        }

        private bool WaitForAuthentication(ILiveStreamClient client, TimeSpan time, int refreshIntervalSeconds = 1)
        {
            // Each pass waits one interval before checking, so there is no check at time zero.
            // With 10 seconds and a 1-second interval there are at most 10 checks, and the first
            // comes after about 1 second.
            for (var counter = TimeSpan.Zero;
                counter < time;
                counter = counter.Add(TimespanExtensions.Seconds(refreshIntervalSeconds)))
            {
                Task.Delay(TimespanExtensions.Seconds(refreshIntervalSeconds)).Wait();

                if (client.Authenticated)
                {
                    return true;
                }
            }

            Logger.Error($"Could not connect to warehouse in {time.TotalSeconds} seconds.");

            return false;
        }

        private void LiveStreamClientMessageResendingRequested(object sender, FixtureMessageEventArgs e)
        {
            var livestreamValue = GetOrCreateAggregatedValue(e.FixtureId);

            lock (livestreamValue)
            {
                if (!livestreamValue.CanPublishToLiveStream())
                {
                    Logger.Debug("Cannot resend messages to LiveStream.");
                    return;
                }

                // A request beyond the next id this device would produce means the server holds
                // messages this device never made. For example, with LastSequenceId 50 a request
                // for 52 lands here, and a request for 51 resends from 51.
                if (e.MessageId > livestreamValue.LastSequenceId + 1)
                {
                    Logger.Warn(
                        "Game appears to be already scouted on another computer. Webcast connection not available. Fixture ID: {0}",
                        e.FixtureId);

                    // The stop and disposal run on another task, so this handler returns and
                    // releases the fixture lock without waiting for StopAsync to finish.
                    Task.Run(() =>
                    {
                        // Stop all communication with Stats Engine
                        _liveStreamConnection.StopAsync(true,
                            "This game is already scouted on another computer. Webcast connection not available.").Wait();

                        DisposeLiveStreamClient();
                    });

                    // Stop processing in the message loop
                    return;
                }

                // Reduce by one, resend since the one that Stats Engine sent is invalid.
                UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId - 1);

                Logger.Debug("Sending messages after resent request received...");

                // Messages are sent from the requested id itself, and post-game messages are left
                // out.
                var messages = livestreamValue.GetActionMessagesFromSequenceId(e.MessageId);

                var liveStreamClient = GetLiveStreamClient(livestreamValue.FixtureId);

                // If the client was disposed or replaced by another fixture, GetLiveStreamClient
                // returns null and nothing is sent. The acknowledged id stored above is still
                // lowered.
                liveStreamClient?.SendMessages(messages);

                Logger.Debug("Sent messages after resent request received.");
            }
        }

        private void LiveStreamClientConnecting(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this,
                new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connecting));
        }

        private void LiveStreamClientDisconnected(object sender, DisconnectEventArgs e)
        {
            // A disconnect that carries an error is reported as ConnectionFailure, and any other
            // disconnect as Disconnected. Both pass on the client's message.
            var status = e.IsError ? LiveStreamStatus.ConnectionFailure : LiveStreamStatus.Disconnected;

            LiveStreamStatusChanged?.Invoke(this,
                new LiveStreamStatusChangedEventArgs(status, e.Message));
        }

        private void LiveStreamClientConnected(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this,
                new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connected));
        }

        public void Connect(string fixtureId)
        {
            // Connecting creates the client with resending bound. If another fixture's client
            // exists, it is disposed first.
            GetLiveStreamClient(fixtureId, true);
        }

        public void Disconnect(string fixtureId)
        {
            // A Disconnect for a fixture that is not the current one is ignored.
            if (_liveStreamClient == null || _liveStreamClient.FixtureId != fixtureId)
            {
                return;
            }

            // The continuation runs whether Disconnect completes, faults or is cancelled, so the
            // client is always disposed afterwards. The caller does not wait for this.
            _liveStreamClient.Disconnect().ContinueWith(t => { DisposeLiveStreamClient(); });
        }

        public void SetPortAndResetConnection(int portNumber)
        {
            // The port changes on the shared connection, which is then disconnected. The current
            // client is kept and is not disposed here.
            _liveStreamConnection.PortNumber = portNumber;
            _liveStreamConnection.Disconnect();
        }

        public LiveStreamProgress GetPublishProgress(string fixtureId)
        {
            // A fixture with no stored status reports 0 as acknowledged.
            var lastAcknowledgedId = _liveStreamPublishStatusRepository.Get(fixtureId)?.LastAcknowledgedMessageId ?? 0;
            // The sent figure is the value's LastSequenceId, meaning messages produced. It is not
            // the client's LastSentMessageId, so it can be higher than what actually reached the
            // server.
            var lastSentId = GetOrCreateAggregatedValue(fixtureId).LastSequenceId;

            return new LiveStreamProgress(lastSentId, lastAcknowledgedId);
        }
    }
}
