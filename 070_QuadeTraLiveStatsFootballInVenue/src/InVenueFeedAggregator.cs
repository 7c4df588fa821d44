/*
 * Turns a fixture's domain event stream into in-venue feed state and pushes that state to
 * connected feed clients. Each dispatched event is stored on the fixture's value and routed by its
 * runtime type to a matching ApplyEvent overload. That overload updates the value and returns the
 * message types that changed. The result then fans out three ways: raw events to clients that take
 * domain events only, the latest whole message for each resendable type, and sequence-numbered
 * increments for the sequential types. Each client's LastSequenceId marks how far it has been
 * served, and it is read and advanced under one lock. After a rebootstrap, and whenever a client
 * changes its subscriptions, the same catch-up logic sends what the client lacks for the fixture
 * last rebootstrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
    public sealed class InVenueFeedAggregator :
        Aggregation.V2.ReadModelAggregatorBase<InVenueFeedValue>
    {
        /// <summary>
        /// Started from AfterRebootstrap when the fixture's stored settings have the feed turned
        /// on.
        /// </summary>
        private readonly IInVenueFeedListener _inVenueFeedListener;

        /// <summary>
        /// Source of the client list and of connect/disconnect notifications; every send path
        /// filters its Clients down to connected ones.
        /// </summary>
        private readonly IInVenueFeedClientManager _clientManager;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        /// <summary>
        /// Passed into each new InVenueFeedValue, so every fixture's value shares this instance.
        /// </summary>
        private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
        private readonly ScoreCalculator _scoreCalculator;
        /// <summary>
        /// Types whose latest state message is resent whole, both to a client that subscribes late
        /// and to all subscribers when an event changes them. This list and the sequential list
        /// share no type, so a changed type takes at most one delivery path.
        /// </summary>
        private static readonly IReadOnlyList<MessageType> _resendableMessageTypes = new[]
        {
            MessageType.MatchInformation,
            MessageType.Setup,
            MessageType.Status,
            MessageType.BoxScore,
            MessageType.PlayByPlay,
            MessageType.Standings,
            MessageType.Schedule,
            MessageType.Summary
        };

        /// <summary>
        /// Types delivered as an ordered backlog, from the client's LastSequenceId up to the game's
        /// LastMessageSequenceId, instead of only their latest state.
        /// </summary>
        private static readonly IReadOnlyList<MessageType> _sequentialMessageTypes = new[]
        {
            MessageType.Officials,
            MessageType.Teams,
            MessageType.Action
        };

        public InVenueFeedAggregator(
            Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber,
            IInVenueFeedListener inVenueFeedListener,
            IInVenueFeedClientManager clientManager,
            IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
            IPlayersOnPitchCalculator playersOnPitchCalculator,
            ScoreCalculator scoreCalculator
        ) : base(eventStreamSubscriber)
        {
            _inVenueFeedListener = inVenueFeedListener;

            _clientManager = clientManager;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _playersOnPitchCalculator = playersOnPitchCalculator;
            _scoreCalculator = scoreCalculator;

            // Clients that connect get the subscription-change handler attached, and clients that
            // disconnect have it removed. A subscription change is what triggers a catch-up send
            // to that client.
            _clientManager.ClientConnected += ClientConnected;
            _clientManager.ClientDisconnected += OnClientDisconnected;
            // Routes every dispatched Event to HandleEvent, which is the only path by which live
            // events reach the feed.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        protected override InVenueFeedValue CreateAggregatedValue(string fixtureId)
        {
            // One value per fixture, tagged with its id so later lookups by FixtureId return the
            // same instance.
            return new InVenueFeedValue(_playersOnPitchCalculator, _scoreCalculator) { FixtureId = fixtureId };
        }

        protected override bool RecreateAggregatedValueOnBootstrap { get; } = true;

        /// <summary>
        /// Runs once the fixture's value has been rebuilt from history. It records the fixture as
        /// current, starts the listener if needed, and brings each connected client up to date.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, InVenueFeedValue aggregatedValue)
        {
            // Only this method sets the fixture that subscription changes use; until it runs,
            // those changes send nothing.
            _currentFixtureId = fixtureId;
            var game = GetOrCreateAggregatedValue(fixtureId);
            // Starts listening only when settings exist for the fixture, the feed is on, and the
            // listener is not already running, so a repeat rebootstrap does not start a second
            // listener.
            if (_inVenueFeedSettingsRepository.Get(fixtureId) is {} inVenueFeedListenerSettings && inVenueFeedListenerSettings.IsOn && !_inVenueFeedListener.IsListening)
            {
                _inVenueFeedListener.StartListenerAsync(inVenueFeedListenerSettings.PortNumber);
            }

            foreach (var client in GetConnectedClients())
            {
                // A client whose stored sequence id is ahead of the fixture's has been served from
                // some other sequence. For example, a client at 50 against a fixture at 45 is
                // disconnected and returns false. A client with no id, or with an id of 45 or
                // less, passes.
                bool CheckRequestedMessageSequenceIntegrity(int lastSequenceId)
                {
                    if (client.LastSequenceId.HasValue && client.LastSequenceId.Value > lastSequenceId)
                    {
                        Logger.Warn("Client sequence id mismatch with fixture sequence id, client might be mixing different fixtures! Disconnect client!");
                        client.Disconnect();

                        return false;
                    }

                    return true;
                }
                // Domain-event clients are checked against the event sequence number and all other
                // clients against the message sequence id, since the two counters advance
                // separately.
                if (client.DomainEventsOnly && CheckRequestedMessageSequenceIntegrity(aggregatedValue.LastEventSequenceNo))
                {
                    SendLastEvents(game, client);

                }

                if (!client.DomainEventsOnly && CheckRequestedMessageSequenceIntegrity(aggregatedValue.LastMessageSequenceId))
                {
                    SendLastMessages(game, client);
                }
            }
        }

        private readonly object _actionUpdateSync = new object();

        /// <summary>
        /// Catch-up for one domain-event client. A client with no stored id is only pinned to the
        /// current LastEventSequenceId and receives nothing. Otherwise it gets what GetDomainEvents
        /// returns for its stored id, and its id is advanced to the current one.
        /// </summary>
        private void SendLastEvents(InVenueFeedValue game, IFootballInVenueFeedClient client)
        {
            // Reading the game's id, fetching from the client's id and storing the new id happen
            // as one step, so a concurrent event or subscription change cannot interleave and send
            // the same events twice or skip some.
            lock (_actionUpdateSync)
            {
                var lastMessageSequenceId = game.LastEventSequenceId;

                if (!client.LastSequenceId.HasValue)
                {
                    client.LastSequenceId = lastMessageSequenceId;
                    return;
                }

                var domainEvents = game.GetDomainEvents(client.LastSequenceId.Value);
                // The id is advanced even when no events came back, so the next call starts from
                // the current point.
                client.LastSequenceId = lastMessageSequenceId;

                // An empty result produces no message, so clients never receive an empty
                // EventsMessage.
                if (domainEvents.Any())
                {
                    var eventsMessage = new EventsMessage { Events = domainEvents };
                    client.Send(eventsMessage);
                }
            }
        }

        /// <summary>
        /// Catch-up for one message client. It first sends the latest stored message of each
        /// subscribed resendable type, then any sequential backlog from the client's
        /// LastSequenceId.
        /// </summary>
        private void SendLastMessages(InVenueFeedValue game, IFootballInVenueFeedClient client)
        {
            // Do not update clients while rebootstrapping
            if (game.IsRebootstrapping)
            {
                return;
            }

            var subscribedTypes = client.SubscribedMessageTypes;
            // Types with no stored message yet return null and are skipped.
            foreach (var messageType in _resendableMessageTypes.Where(t => subscribedTypes.Contains(t)))
            {
                var lastGameStateMessage = game.GetLastGameStateMessage(messageType);
                if (lastGameStateMessage != null)
                {
                    client.Send(lastGameStateMessage);
                }
            }

            // Computed once so the lock below is only taken by clients that subscribe to at least
            // one sequential type.
            var subscribedSequentialTypes = _sequentialMessageTypes.Where(t => subscribedTypes.Contains(t)).ToReadOnlySet();
            if (subscribedSequentialTypes.Any())
            {
                lock (_actionUpdateSync)
                {
                    var lastMessageSequenceId = game.LastMessageSequenceId;
                    // A first-time client is pinned to the current id and gets no backlog. Only
                    // messages after this point will reach it, through SendMessageSequenceUpdate.
                    if (!client.LastSequenceId.HasValue)
                    {
                        client.LastSequenceId = lastMessageSequenceId;
                        return;
                    }

                    // For example, with a stored id of 40 and a game id of 45, the client gets
                    // what GetSequentialMessages returns from 40 for its types, and its id then
                    // becomes 45.
                    var actions = game.GetSequentialMessages(client.LastSequenceId.Value, subscribedSequentialTypes);
                    client.LastSequenceId = lastMessageSequenceId;
                    foreach (var action in actions)
                    {
                        client.Send(action);
                    }
                }
            }
        }

        /// <summary>
        /// Per-event pipeline. The event is stored, then applied, then sent, unless the value is
        /// still being rebuilt; in that case state is updated but no client is contacted.
        /// </summary>
        private void HandleEvent(Event @event)
        {
            try
            {
                var game = GetOrCreateAggregatedValue(@event.FixtureId);
                // Stored before ApplyEvent, so the event is in the domain event list even when no
                // overload matches it or applying it throws.
                game.AddDomainEvent(@event);
                // The dynamic cast picks the ApplyEvent overload for the event's runtime type.
                // Types without their own overload fall back to the Event overload, which reports
                // no changed types.
                var messageTypes = (MessageType[])ApplyEvent((dynamic)@event, game);
                if (game.IsRebootstrapping)
                {
                    return;
                }
                // Runs for every applied event whatever types it changed, so domain-event clients
                // see each event even when no feed message changed.
                SendLastEvents(game);
                // Only changed types in the resendable list are pushed here, one latest message
                // per type to that type's subscribers.
                foreach (var messageType in messageTypes.Where(_resendableMessageTypes.Contains))
                {
                    SendGameStateUpdate(game, messageType);
                }
                // A single backlog pass covers all sequential types, however many of them changed.
                if (messageTypes.Any(_sequentialMessageTypes.Contains))
                {
                    SendMessageSequenceUpdate(game);
                }
            }
            catch (Exception ex)
            {
                // Any failure in storing, applying or sending is logged and swallowed, so one bad
                // event does not stop later events from being dispatched.
                Logger.Error(ex, "Error consuming event: {0}.", @event.GetType().Name);
            }
        }

        /// <summary>
        /// Fallback target for the dynamic dispatch in HandleEvent.
        /// </summary>
        private MessageType[] ApplyEvent(Event @event, InVenueFeedValue game) => InVenueFeedValue.NoMessageTypes;


        /// <summary>
        /// Broadcast form of the domain-event catch-up, run after each live event for every
        /// connected domain-events-only client.
        /// </summary>
        private void SendLastEvents(InVenueFeedValue game)
        {
#pragma warning disable CA1851 // Possible multiple enumerations of 'IEnumerable'
            // GetConnectedClients is lazy, so the client list is read as this loop enumerates it.
            foreach (var client in GetConnectedClients().Where(c => c.DomainEventsOnly))
#pragma warning restore CA1851 // Possible multiple enumerations of 'IEnumerable'
            {
                lock (_actionUpdateSync)
                {
                    var lastMessageSequenceId = game.LastEventSequenceId;

                    // Unlike the single-client overload, a first-time client is not returned
                    // early. Its id is set to the current value, and the fetch below then starts
                    // from that point.
                    if (!client.LastSequenceId.HasValue)
                    {
                        client.LastSequenceId = lastMessageSequenceId;
                    }

                    var domainEvents = game.GetDomainEvents(client.LastSequenceId.Value);

                    client.LastSequenceId = lastMessageSequenceId;

                    if (domainEvents.Any())
                    {
                        var eventsMessage = new EventsMessage { Events = domainEvents };
                        client.Send(eventsMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the same message instance to every connected subscriber of the type; if there is
        /// no stored message for it, nothing is sent.
        /// </summary>
        private void SendGameStateUpdate(InVenueFeedValue game, MessageType messageType)
        {
            var message = game.GetLastGameStateMessage(messageType);
            if (message == null)
            {
                return;
            }

            foreach (var client in GetClientsSubscribedToMessage(messageType))
            {
                client.Send(message);
            }
        }

        /// <summary>
        /// Sends each connected client that subscribes to any sequential type its backlog from its
        /// own LastSequenceId. All clients are handled under one lock so ids advance consistently.
        /// </summary>
        private void SendMessageSequenceUpdate(InVenueFeedValue game)
        {
            lock (_actionUpdateSync)
            {
                var lastMessageSequenceId = game.LastMessageSequenceId;
#pragma warning disable CA1851 // Possible multiple enumerations of 'IEnumerable'
                foreach (var client in GetConnectedClients())
#pragma warning restore CA1851 // Possible multiple enumerations of 'IEnumerable'
                {
                    // Each client gets only its own sequential types, so two clients can receive
                    // different subsets of the same backlog.
                    var subscribedTypes = _sequentialMessageTypes.Intersect(client.SubscribedMessageTypes).ToReadOnlySet();

                    if (subscribedTypes.Any())
                    {
                        // A first-time client is set to the current id, so it receives only what
                        // follows from that point.
                        if (!client.LastSequenceId.HasValue)
                        {
                            client.LastSequenceId = lastMessageSequenceId;
                        }

                        var actions = game.GetSequentialMessages(client.LastSequenceId.Value, subscribedTypes);

                        client.LastSequenceId = lastMessageSequenceId;

                        foreach (var action in actions)
                        {
                            client.Send(action);
                        }
                    }
                }
            }
        }

        #region Setup
        /// <summary>
        /// Setup events change the feed only once validated; unvalidated ones report no changed
        /// types.
        /// </summary>
        private MessageType[] ApplyEvent(RulesUpdatedEvent @event, InVenueFeedValue game) =>
            @event.IsValidated ? game.UpdateSetup(@event.Rules) : InVenueFeedValue.NoMessageTypes;

        private static MessageType[] ApplyEvent(TeamDetailsUpdatedEvent @event, InVenueFeedValue game) =>
            @event.IsValidated ? game.UpdateTeams(@event.TeamOne, @event.TeamTwo) : InVenueFeedValue.NoMessageTypes;

        /// <summary>
        /// A null team player list is passed on as null rather than as an empty array.
        /// </summary>
        private static MessageType[] ApplyEvent(PlayersUpdatedEvent @event, InVenueFeedValue game) =>
            @event.IsValidated
                ? game.UpdatePlayers(
                    @event.TeamOnePlayers?.Select(EventTranslator.Translate).ToArray(), 
                    @event.TeamTwoPlayers?.Select(EventTranslator.Translate).ToArray()
                )
                : InVenueFeedValue.NoMessageTypes;

        /// <summary>
        /// A null officials list becomes an empty array, so UpdateOfficials always gets an array.
        /// </summary>
        private static MessageType[] ApplyEvent(OfficialsUpdatedEvent @event, InVenueFeedValue game) =>
            @event.IsValidated
                ? game.UpdateOfficials(
                    @event.Officials?.Select(EventTranslator.Translate).ToArray() ?? Array.Empty<DataContracts.Officials.Official>())
                : InVenueFeedValue.NoMessageTypes;

        private static MessageType[] ApplyEvent(GameDetailsUpdatedEvent @event, InVenueFeedValue game) =>
            @event.IsValidated ? game.UpdateGameDetails(@event.GameDetails) : InVenueFeedValue.NoMessageTypes;

        #endregion

        #region Phases

        private static MessageType[] ApplyEvent(KickOffTeamChosenEvent @event, InVenueFeedValue game) =>
            game.UpdateKickOffTeam(@event.ActualTimeUtc, @event.KickOffTeam);

        private static MessageType[] ApplyEvent(SetupConfirmedEvent @event, InVenueFeedValue game) =>
            game.StartPregame(@event.UtcEventTime);

        private static MessageType[] ApplyEvent(GameStartedEvent @event, InVenueFeedValue game) =>
            game.StartGame(@event.ActualTimeUtc, @event.GameActionId, @event.GameTime);

        private static MessageType[] ApplyEvent(GameStartEditedEvent @event, InVenueFeedValue game) =>
            game.EditGameStart(@event.UtcEventTime, @event.GameActionId, @event.TeamId);

        private static MessageType[] ApplyEvent(GameFinishedEvent @event, InVenueFeedValue game) =>
            game.FinishGame(@event.ActualTimeUtc);

        private static MessageType[] ApplyEvent(GameFinalizedEvent @event, InVenueFeedValue game) =>
            game.FinalizeGame(@event.ActualTimeUtc);

        private static MessageType[] ApplyEvent(PhaseSetupEvent @event, InVenueFeedValue game) =>
            game.SetupPhase(@event.ActualTimeUtc, @event.GameTime);

        private static MessageType[] ApplyEvent(PhaseStartedEvent @event, InVenueFeedValue game) =>
            game.StartPhase(@event.ActualTimeUtc, @event.GameTime, @event.IsClockRunning);

        private static MessageType[] ApplyEvent(PhaseEndedEvent @event, InVenueFeedValue game) =>
            game.EndPhase(@event.ActualTimeUtc, @event.GameTime, @event.IsClockRunning);

        private static MessageType[] ApplyEvent(PhaseConfirmedEvent @event, InVenueFeedValue game) =>
            game.ConfirmPhase(@event.ActualTimeUtc, @event.GameTime);

        private static MessageType[] ApplyEvent(GameDelayedEvent @event, InVenueFeedValue game) =>
            game.DelayGame(@event.UtcEventTime, @event.Delay, @event.Reason);

        private static MessageType[] ApplyEvent(GameDelayCanceledEvent @event, InVenueFeedValue game) =>
            game.CancelDelayGame(@event.UtcEventTime);

        private static MessageType[] ApplyEvent(GameInterruptedEvent @event, InVenueFeedValue game) =>
            game.InterruptGame(@event.UtcEventTime, @event.Delay, @event.Reason, @event.GameTime);

        private static MessageType[] ApplyEvent(GameInterruptionCanceledEvent @event, InVenueFeedValue game) =>
            game.CancelInterruptedGame(@event.UtcEventTime);

        #endregion

        #region Shots
        
        private static MessageType[] ApplyEvent(ShotAddedEvent @event, InVenueFeedValue game) =>
            game.AddShot(@event.ActualTimeUtc, @event.GameActionId, @event.GameTime, @event.TeamId, @event.PitchLocation);

        private static MessageType[] ApplyEvent(ShotAllocatedToPlayerEvent @event, InVenueFeedValue game) =>
            game.AddShotPlayer(@event.UtcEventTime, @event.GameActionId, @event.PlayerId);

        private static MessageType[] ApplyEvent(ShotOutcomeAssignedEvent @event, InVenueFeedValue game) =>
            game.AddShotOutcome(@event.UtcEventTime, @event.GameActionId, @event.ShotOutcome);

        private static MessageType[] ApplyEvent(ShotPitchLocationAssignedEvent @event, InVenueFeedValue game) =>
            game.AddShotPitchLocation(@event.UtcEventTime, @event.GameActionId, @event.Location);

        private static MessageType[] ApplyEvent(ShotOutcomeLocationAssignedEvent @event, InVenueFeedValue game) =>
            game.AddShotOutcomeLocation(@event.UtcEventTime, @event.GameActionId, @event.Zone);

        /// <summary>
        /// A WasSaved that is null or false is passed as false.
        /// </summary>
        private static MessageType[] ApplyEvent(ShotSaveAssignedEvent @event, InVenueFeedValue game) =>
            game.AddShotSave(@event.UtcEventTime, @event.GameActionId, @event.WasSaved == true);

        private static MessageType[] ApplyEvent(ShotEditedEvent @event, InVenueFeedValue game) =>
            game.EditShot(@event.EditTimeUtc, @event.GameActionId, @event.PhaseTime, @event.TeamId, @event.PlayerId,
                @event.Outcome, @event.OutcomeZone, @event.PitchLocation, @event.WasSaved);

        private static MessageType[] ApplyEvent(ShotInsertedEvent @event, InVenueFeedValue game) =>
            game.InsertShot(@event.InsertTimeUtc, @event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId,
                @event.Outcome, @event.OutcomeZone, @event.PitchLocation, @event.WasSaved);

        #endregion

        #region Goals
        private static MessageType[] ApplyEvent(GoalAddedEvent @event, InVenueFeedValue game) =>
            game.AddGoal(@event.GameActionId, @event.GameTime, @event.ActualTimeUtc, @event.GoalForTeam);

        private static MessageType[] ApplyEvent(GoalPitchLocationAssignedEvent @event, InVenueFeedValue game) =>
            game.AssignGoalPitchLocation(@event.GameActionId, @event.UtcEventTime, @event.GoalLocation);

        private static MessageType[] ApplyEvent(GoalAllocatedToPlayerEvent @event, InVenueFeedValue game) =>
            game.AssignGoalScorer(@event.GameActionId, @event.UtcEventTime, @event.ScorerTeamId, @event.ScorerPlayerId);

        private static MessageType[] ApplyEvent(GoalNetSectionAssignedEvent @event, InVenueFeedValue game) =>
            game.AssignGoalNetSection(@event.GameActionId, @event.UtcEventTime, @event.Section);

        private static MessageType[] ApplyEvent(GoalScoringBodyPartAssignedEvent @event, InVenueFeedValue game) =>
            game.AssignGoalScoringBodyPart(@event.GameActionId, @event.UtcEventTime, @event.ScoringBodyPart);

        private static MessageType[] ApplyEvent(AssistAddedEvent @event, InVenueFeedValue game) =>
            game.AddFirstAssist(@event.GameActionId, @event.TeamId, @event.PlayerId, @event.UtcEventTime);

        private static MessageType[] ApplyEvent(SecondAssistAddedEvent @event, InVenueFeedValue game) =>
            game.AddSecondAssist(@event.GameActionId, @event.TeamId, @event.PlayerId, @event.UtcEventTime);

        private static MessageType[] ApplyEvent(GameKickedOffAfterGoalEvent @event, InVenueFeedValue game) =>
            game.AddKickOffAfterGoal(@event.ScoringActionId, @event.ActualTimeUtc, @event.GameTime);

        private static MessageType[] ApplyEvent(GoalEditedEvent @event, InVenueFeedValue game) =>
            game.EditGoal(@event.GameActionId, @event.EditTimeUtc, @event.PhaseTime, @event.GoalForTeamId,
                @event.ScorerTeamId, @event.ScorerPlayerId, @event.PitchLocation, @event.GoalNetSection,
                @event.ScoringBodyPart, @event.AssistedByTeamId, @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId);

        private static MessageType[] ApplyEvent(GoalInsertedEvent @event, InVenueFeedValue game) =>
            game.InsertGoal(@event.GameActionId, @event.InsertTimeUtc, @event.GameTime, @event.GoalForTeamId,
                @event.ScorerTeamId, @event.ScorerPlayerId, @event.PitchLocation, @event.GoalNetSection,
                @event.ScoringBodyPart, @event.AssistedByTeamId, @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId);

        private static MessageType[] ApplyEvent(
            TeamsAttackDirectionUpdatedEvent @event, InVenueFeedValue game) =>
            game.UpdateAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);

        private static MessageType[] ApplyEvent(
            TeamsAttackDirectionManuallyUpdatedEvent @event, InVenueFeedValue game) =>
            game.UpdateAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection,
                @event.Phase, @event.UtcEventTime);

        private static MessageType[] ApplyEvent(GameActionDeletedEvent @event, InVenueFeedValue game) =>
            game.DeleteAction(@event.GameActionId, @event.DeletedTimeUtc);

        #endregion

        /// <summary>
        /// Connected clients that list the type among their subscriptions. The sequence is lazy and
        /// is re-read on each enumeration.
        /// </summary>
        private IEnumerable<IFootballInVenueFeedClient> GetClientsSubscribedToMessage(
            MessageType messageType) =>
            _clientManager.Clients.Where(c => c.IsConnected)
                .Cast<IFootballInVenueFeedClient>()
                .Where(c => c.SubscribedMessageTypes.Contains(messageType));

        /// <summary>
        /// The cast assumes every connected client is a football client; a client of another type
        /// would make enumeration throw.
        /// </summary>
        private IEnumerable<IFootballInVenueFeedClient> GetConnectedClients() => 
            _clientManager.Clients.Where(c => c.IsConnected).Cast<IFootballInVenueFeedClient>();

        private void ClientConnected(object sender, InVenueFeedClientEventArgs e)
        {
            // Attaching the handler here means a subscription change made right after connecting
            // already triggers a catch-up.
            var client = (IFootballInVenueFeedClient)e.Client;
            client.SubscribedMessageTypesChanged += ClientOnSubscribedMessageTypesChanged;
        }

        private void OnClientDisconnected(object sender, InVenueFeedClientEventArgs e)
        {
            var client = (IFootballInVenueFeedClient)e.Client;
            // Detached so a disconnected client no longer triggers catch-up sends.
            client.SubscribedMessageTypesChanged -= ClientOnSubscribedMessageTypesChanged;
        }

        /// <summary>
        /// Runs when a client changes its subscriptions and sends it what it now lacks, through the
        /// same single-client paths that AfterRebootstrap uses.
        /// </summary>
        private void ClientOnSubscribedMessageTypesChanged(object sender, EventArgs e)
        {
            var client = (IFootballInVenueFeedClient)sender;
            // With no fixture rebootstrapped yet there is no game to serve from, so the change is
            // ignored.
            if (string.IsNullOrEmpty(_currentFixtureId))
            {
                return;
            }
            var game = GetOrCreateAggregatedValue(_currentFixtureId);

            // A domain-events-only client gets only the event catch-up, never state messages.
            if (client.DomainEventsOnly)
            {
                SendLastEvents(game, client);
                return;
            }
            SendLastMessages(game, client);

        }

        /// <summary>
        /// Set only in AfterRebootstrap and read by the subscription-change handler to find the
        /// game to serve.
        /// </summary>
        private string _currentFixtureId;
    }
}
