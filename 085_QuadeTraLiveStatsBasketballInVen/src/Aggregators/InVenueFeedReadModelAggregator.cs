/*
 * Keeps one read model per fixture for the in-venue feed and pushes the resulting feed messages to
 * connected feed clients. The constructor registers an ApplyEvent overload for each game event
 * type with the base Dispatcher. Most handlers go through OnGameEvent, which drops events for
 * fixtures whose feed is not licensed, applies the change to the fixture's
 * InVenueFeedAggregatedValue, refreshes the box score when needed, and then pushes each listed
 * message type to its subscribers. Action messages go out incrementally by sequence id; every
 * other type goes out as the latest cached message. Subscriptions are kept in a
 * message-type-to-client map under a lock, filled when a client's subscribed types change and
 * emptied on disconnect. After a rebootstrap the cached messages are resent to clients that are
 * already connected, and foul totals are rebuilt from foul action messages through the foul
 * tracker, whose FoulsUpdated event writes them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.Logging;
using ISetupDataProvider = QuadeTra.LiveStats.Basketball.LocalStorage.Providers.ISetupDataProvider;
using MatchStatus = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.MatchStatus;
using PeriodStatus = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.PeriodStatus;
using ClockStoppedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockStoppedEventDto;
using ClockStartedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockStartedEventDto;
using ClockAdjustedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockAdjustedEventDto;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    /// <summary>
    /// Each inVenueFeed has its own fixture state aggregator, but the in venue feed has one service.
    /// InVenueFeedReadModelAggregator finds the in venue feed state aggregator for a certain fixture based on the event fixtureId
    /// In venue feed needs a lot of data, therefor we created this aggregator for it.
    /// </summary>
    public class InVenueFeedReadModelAggregator : ReadModelAggregator<InVenueFeedAggregatedValue>, IDisposable
    {
        /// <summary>
        /// Box score, scoring statistics and challenge counts come from these separate services by
        /// fixture id, not from the aggregated value, so UpdateBoxScore reads whatever those
        /// services hold when it is called.
        /// </summary>
        private readonly IBoxScoreProvider _boxScoreProvider;
        private readonly IScoreProvider _scoreProvider;
        private readonly ICountryRegistry _countryRegistry;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        private readonly IInVenueFeedListener _inVenueFeedListener;
        private readonly IInVenueFeedClientManager _manager;
        /// <summary>
        /// Shared foul tracker: handlers call SetPeriod, SetGender and RecalculateFouls on it, and
        /// its FoulsUpdated event feeds the result back through OnFoulsUpdated.
        /// </summary>
        private readonly IFoulTracker _foulTracker;
        private readonly ISetupDataProvider _setupDataProvider;
        private readonly Microsoft.Extensions.Logging.ILogger<InVenueFeedAggregatedValue> _aggregatedValueLogger;
        /// <summary>
        /// Converts the V1 setup DTOs into their V2 form, so only the V2 overloads contain the
        /// apply logic.
        /// </summary>
        private readonly IEventBackwardsResolver _eventBackwardsResolver;
        /// <summary>
        /// Separate game-state read model, consulted for the early-finish flag and the current
        /// period because those facts are not read from this aggregator's own value.
        /// </summary>
        private readonly IGameStateAggregator _gameStateAggregator;
        private readonly IHeadCoachChallengeCountingService _headCoachChallengeCountingService;
        /// <summary>
        /// Set only in AfterRebootstrap. ClientOnSubscribedMessageTypesChanged uses it to pick the
        /// fixture to resend; while it is null or empty, a subscription change registers the client
        /// but sends nothing.
        /// </summary>
        private string _currentFixtureId;
        /// <summary>
        /// Serializes every read-and-advance of a client's LastActionSequenceId, in both
        /// ResendLastTvFeedMessages and SendTvFeedLatestActions. A reconnect resend and a live push
        /// therefore cannot interleave on the same client and both fetch actions from the same
        /// starting sequence id.
        /// </summary>
        private readonly object _actionUpdateSync = new object();

        public InVenueFeedReadModelAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            IInVenueFeedListener inVenueFeedListener,
            IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
            IInVenueFeedClientManager manager,
            IBoxScoreProvider boxScoreProvider,
            IScoreProvider scoreProvider,
            ICountryRegistry countryRegistry,
            IGameRulesetProvider gameRulesetProvider,
            IFoulTracker foulTracker,
            ISetupDataProvider setupDataProvider,
            Microsoft.Extensions.Logging.ILogger<InVenueFeedAggregatedValue> aggregatedValueLogger,
            IEventBackwardsResolver eventBackwardsResolver,
            IGameStateAggregator gameStateAggregator,
            IHeadCoachChallengeCountingService headCoachChallengeCountingService)
            : base(eventStreamSubscriber)
        {
            _inVenueFeedListener = inVenueFeedListener;
            _manager = manager;
            _boxScoreProvider = boxScoreProvider;
            _scoreProvider = scoreProvider;
            _countryRegistry = countryRegistry;
            _gameRulesetProvider = gameRulesetProvider;
            _inVenueFeedListener = inVenueFeedListener;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _foulTracker = foulTracker;
            _setupDataProvider = setupDataProvider;
            _aggregatedValueLogger = aggregatedValueLogger;
            _eventBackwardsResolver = eventBackwardsResolver;
            _gameStateAggregator = gameStateAggregator;
            _headCoachChallengeCountingService = headCoachChallengeCountingService;

            // Disconnect removes the client from every subscriber set. Connect only attaches the
            // subscription-change handler; the client enters the subscriber map when it reports
            // its subscribed types.
            _manager.ClientDisconnected += ClientOnDisconnected;
            _manager.ClientConnected += ManagerOnClientConnected;

            // Foul recalculation results arrive here per fixture rather than as return values of
            // RecalculateFouls.
            _foulTracker.FoulsUpdated += OnFoulsUpdated;

            // Each registration binds one event DTO type to the matching ApplyEvent overload
            // below; an overload whose type is not registered here never receives events from the
            // stream.
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
            Dispatcher.Register<CommentsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
            // V1 and V2 forms of the same setup event are both registered; each V1 overload
            // converts through _eventBackwardsResolver and calls the V2 overload, so both forms
            // end up pushing the same message types.
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamMembersUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<OfficialsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OfficialsUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            // License options decide both the fixture's licensing state and whether the in-venue
            // feed listener is started settings-wise or stopped, see its ApplyEvent overload.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
            // The three clock events are routed through OnClockGameEvent, which refreshes the box
            // score after the clock change instead of before it.
            Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchDelayedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchDelayCanceledEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchInterruptedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCancelledEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchEarlyFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchEarlyFinishEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchRescheduledEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchResultProtestedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ScoreStatusChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodSetupEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodEarlyFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodEarlyFinishEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodSetupDeletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartDeletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodFinishDeletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BallPossessionChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PossessionArrowChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalTeamUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeOutcomeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengePeriodTimeSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedToPersonEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Message type to subscribed clients. Being a HashSet, a client re-subscribing to a type
        /// is stored once. Keys are created lazily and are never removed, only emptied. Every
        /// access must hold _messageSubscribersSync, because client callbacks and event handlers
        /// can run on different threads.
        /// </summary>
        private readonly Dictionary<MessageType, HashSet<IBasketballInVenueFeedClient>> _messageSubscribers = new Dictionary<MessageType, HashSet<IBasketballInVenueFeedClient>>();
        /// <summary>
        /// Guards _messageSubscribers only; action sequence bookkeeping uses _actionUpdateSync
        /// instead.
        /// </summary>
        private readonly object _messageSubscribersSync = new object();

        /// <summary>
        /// Message types to resend from cache upon connecting a client.
        /// Ordering is important, equal to initial order of arrival.
        /// </summary>
        private static readonly IReadOnlyList<MessageType> _nonSequentialResendableMessageTypes = new List<MessageType>
        {
            // used for resending initial setup
            MessageType.st, // starts the actions and assigns a match fixture status (PRE or LIVE)
            MessageType.se, // provides the source ids for the stats
            MessageType.mi, // provides metainformation
            MessageType.te, // provides information on the teams
            MessageType.of, // provides the official information
            MessageType.box, // provides the latest boxscore
            MessageType.pbp, // provides the latest play by play
            MessageType.cs,
            MessageType.sd, // possession arrow
            MessageType.sc, // score
        };

        /// <summary>
        /// Detaches this aggregator from the clients currently known to the manager, from the
        /// manager's disconnect event and from the foul tracker, then empties every subscriber set
        /// so no further pushes reach any client.
        /// </summary>
        public void Dispose()
        {
            // Cast throws InvalidCastException if the manager holds a client that is not an
            // IBasketballInVenueFeedClient, which would stop Dispose before the remaining handlers
            // are removed.
            foreach (var client in _manager.Clients.Cast<IBasketballInVenueFeedClient>())
            {
                client.SubscribedMessageTypesChanged -= ClientOnSubscribedMessageTypesChanged;
            }

            _manager.ClientDisconnected -= ClientOnDisconnected;
            _foulTracker.FoulsUpdated -= OnFoulsUpdated;

            // Runs last, after the handlers are detached, so a subscription change cannot re-add a
            // client to a set that has just been cleared.
            UnsubscribeAllClients();
        }

        /// <summary>
        /// Writes the tracker's calculated fouls into the value for the fixture named in the event
        /// args, creating that value if it does not exist yet. No message is sent from here; the st
        /// and box sends of the foul handlers carry the updated totals.
        /// </summary>
        private void OnFoulsUpdated(object sender, FoulsUpdatedEventArgs e)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            aggregatedValue.UpdateFouls(e.CalculatedFoulsModel);
        }

        /// <summary>
        /// Called by the base class when GetOrCreateAggregatedValue finds no value for a fixture.
        /// The FixtureId set here is later copied into every Foul built by
        /// ConstructFoulTrackerModel.
        /// </summary>
        protected override InVenueFeedAggregatedValue CreateAggregatedValue(string fixtureId) =>
            new InVenueFeedAggregatedValue(_setupDataProvider, _gameRulesetProvider, _aggregatedValueLogger)
            {
                FixtureId = fixtureId
            };

        /// <summary>
        /// Base-class hook that runs after a fixture's value has been rebuilt from the event
        /// stream. It makes this fixture current, starts the listener if stored settings say it
        /// should be on, refreshes the box score, and brings already-connected clients up to date.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, InVenueFeedAggregatedValue value)
        {
            // From here on, subscription changes from any client resend this fixture's messages.
            _currentFixtureId = fixtureId;
            var settings = _inVenueFeedSettingsRepository.Get(fixtureId);
            // The listener starts only when settings exist for this fixture, are switched on, and
            // it is not already listening. Without stored settings, a rebootstrap never starts it;
            // stored settings come from the LicenseOptionsSet handler.
            if (settings != null && settings.IsOn && !_inVenueFeedListener.IsListening)
            {
                _inVenueFeedListener.StartListenerAsync(settings.PortNumber);
            }

            // Refreshed before the resend loop so that the cached box message sent to reconnected
            // clients reflects the rebuilt state rather than the state before the rebootstrap.
            UpdateBoxScore(value);

            // Without the next line messages could not be processed if the tvFeed maintains an open connection when the aggregators are rebooted.
            foreach (var client in _manager.Clients.Cast<IBasketballInVenueFeedClient>())
            {
                // A client whose last seen action sequence id is beyond this fixture's latest has
                // received actions this fixture never produced. For example, a client at 120
                // against a rebuilt fixture at 80 is disconnected and skipped. A client with no id
                // yet passes this check and is treated as new.
                if (client.LastActionSequenceId != null && client.LastActionSequenceId > value.LatestActionSequenceId)
                {
                    Logger.Warn("Client sequence id mismatch with fixture sequence id, client might be mixing different fixtures! Disconnect client!");
                    client.Disconnect();
                    continue;
                }

                // Sends only the types this client subscribes to, plus any actions after its last
                // sequence id.
                ResendLastTvFeedMessages(fixtureId, client);
            }

            // Recomputes and pushes the box score to every box subscriber; like the other send
            // paths, it returns without sending if the value is still flagged as rebootstrapping.
            SendUpdatedBoxScore(fixtureId);
        }

        /// <summary>
        /// Non-clock events: if box is listed, the box score is refreshed before the action is
        /// applied.
        /// </summary>
        private void OnGameEvent(string fixtureId, Action<InVenueFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
            => OnGameEvent(fixtureId, action, false, messageTypesChanged);

        /// <summary>
        /// Clock events: if box is listed, the box score is refreshed after the action is applied,
        /// so the box message follows the clock change.
        /// </summary>
        private void OnClockGameEvent(string fixtureId, Action<InVenueFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
            => OnGameEvent(fixtureId, action, true, messageTypesChanged);

        /// <summary>
        /// Shared path for nearly every event. Load the fixture value, stop if the feed is not
        /// licensed, optionally refresh the box score around the action, apply the action, then
        /// notify subscribers for each listed message type in the order given.
        /// </summary>
        private void OnGameEvent(string fixtureId, Action<InVenueFeedAggregatedValue> action, bool updateBoxScoreAfterAction, params MessageType[] messageTypesChanged)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            // An unlicensed fixture is not updated at all: the action lambda, including any foul
            // recalculation inside it, does not run, and nothing is sent.
            if (!value.FeedEnabledByLicense)
            {
                return;
            }
            
            // The timing metric covers the box refresh, the state change and all client sends for
            // this event.
            using (_ = Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                // The box score is refreshed only when box is among the listed types and the value
                // is not rebootstrapping. During a replay the box is rebuilt once in
                // AfterRebootstrap instead of once per event.
                var sendBoxScore = !value.IsRebootstrapping && messageTypesChanged.Contains(MessageType.box);
                if (sendBoxScore && !updateBoxScoreAfterAction)
                {
                    UpdateBoxScore(value);
                }

                // Mutates the fixture's cached messages; the sends below read those caches
                // afterwards, so they must run after this call.
                action(value);

                // send box message before score message for a better stats experience
                if (sendBoxScore && updateBoxScoreAfterAction)
                {
                    UpdateBoxScore(value);
                }
                
                // tell subscribers about the new messages we generated
                foreach (var messageType in messageTypesChanged)
                {
                    // For example, FieldGoalRegistered lists st, ac, pbp and box. It sends st as
                    // the latest clone, then the new actions per client, then pbp and box as
                    // latest clones. Both send helpers return without sending while the value is
                    // rebootstrapping.
                    if (messageType == MessageType.ac) // actions require special treatment because we store an unspecified amount of actions in this aggregator (retrieve after last sequenceId available)
                    {
                        SendTvFeedLatestActions(fixtureId);
                        continue;
                    }

                    SendTvFeedLatestUpdate(fixtureId, messageType);
                }
            }
        }

        /// <summary>
        /// Removal happens first and the fouls are rebuilt afterwards from the remaining foul
        /// action messages, so a removed foul no longer counts toward the totals.
        /// </summary>
        private void ApplyEvent(GameActionRemovedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyGameActionRemoved(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.st, MessageType.pbp, MessageType.box);
        }

        private void ApplyEvent(GameActionsMovedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyGameActionsMoved(eventDto);
            });
        }

        /// <summary>
        /// No message types are listed, so clearing changes the cached state but pushes nothing;
        /// clients keep their last messages until the next event that sends.
        /// </summary>
        private void ApplyEvent(FixtureClearedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.Clear();
            });

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto eventDto)
        {
            // Captured by the lambda. It stays false if OnGameEvent returned early for an
            // unlicensed fixture, in which case the extra sends below are skipped.
            var scoreChanged = false;
            OnGameEvent(eventDto.FixtureId, value =>
            {
                scoreChanged = value.ApplyGameActionCourtLocationChanged(eventDto);
            }, MessageType.ac);

            //If the score changed, push box scores, pbp and st updates.
            if (scoreChanged)
            {
                // These sends happen outside OnGameEvent, so the box score is recomputed here
                // before it is sent.
                SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.st);
                SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.pbp);
                SendUpdatedBoxScore(eventDto.FixtureId);
            }
        }

        /// <summary>
        /// Comments only affect the cm message.
        /// </summary>
        private void ApplyEvent(CommentsUpdatedEventDto eventDto) =>
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCommentsUpdated(eventDto.Comments);
            }, MessageType.cm);

        /// <summary>
        /// No message types are listed, so the new shooting direction reaches clients only inside
        /// later messages that carry it.
        /// </summary>
        private void ApplyEvent(TeamShootingDirectionUpdatedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTeamShootingDirectionUpdated(eventDto);
            });

        private void ApplyEvent(PlayersOnCourtChangedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPlayersOnCourt(eventDto.TeamId, eventDto.PlayerOnCourtIds);
            }, MessageType.te, MessageType.pbp);  // the players on court information is also included in pbp messages, so we must resend those
        }

        /// <summary>
        /// Updated and edited starting fives differ only in the third ApplyStartingFive argument,
        /// true here and false for edits; both teams are applied before any message is sent.
        /// </summary>
        private void ApplyEvent(StartingFiveUpdatedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, true);
                value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, true);
            }, MessageType.te, MessageType.pbp); // the players on court information is also included in pbp messages, so we must resend those

        private void ApplyEvent(StartingFiveEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, false);
                value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, false);
            }, MessageType.te, MessageType.pbp); // the players on court information is also included in pbp messages, so we must resend those

        /// <summary>
        /// Applies options through OnGameEvent so that mi is pushed when the feed is already
        /// licensed, then applies them directly. The direct call also takes effect when OnGameEvent
        /// returned early because the fixture was not yet licensed. Finally, outside rebootstrap,
        /// it starts bookkeeping or stops the listener according to the stored settings and the
        /// Tvfeed option.
        /// </summary>
        private void ApplyEvent(LicenseOptionsSetEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, val =>
            {
                val.ApplyLicenseOptionsSet(eventDto);
            }, MessageType.mi);

            var agg = GetOrCreateAggregatedValue(eventDto.FixtureId);
            agg.ApplyLicenseOptionsSet(eventDto);
            // During a replay the listener state is left to AfterRebootstrap, which decides from
            // stored settings.
            if (agg.IsRebootstrapping)
            {
                // skip starting the in venue feed listener if its rebootstrapping
                return;
            }

            var currentSetting = _inVenueFeedSettingsRepository.Get(eventDto.FixtureId);
            // library has been licensed for tvFeed, and we haven't created any settings for this fixture
            if (_inVenueFeedListener.IsListening && currentSetting == null && eventDto.Options.Tvfeed)
            {
                // Persists the current port and an on state so that a later AfterRebootstrap for
                // this fixture restarts the listener on the same port.
                _inVenueFeedSettingsRepository.Store(new InVenueFeedSettings
                {
                    FixtureId = eventDto.FixtureId,
                    IsOn = true,
                    PortNumber = _inVenueFeedListener.PortNumber
                });
            }
            else if (currentSetting != null && !currentSetting.IsOn && _inVenueFeedListener.IsListening || _inVenueFeedListener.IsListening && !eventDto.Options.Tvfeed)
            {
                _inVenueFeedListener.StopListener();
            }
        }

        /// <summary>
        /// V1 game details are resolved to the V2 DTO and handled there, so both versions push mi
        /// and set the foul tracker's gender.
        /// </summary>
        private void ApplyEvent(GeneralGameDetailsUpdatedEventDto eventDto)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveGameDetails(eventDto));
        }

        private void ApplyEvent(GeneralGameDetailsUpdatedEventDtoV2 eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchInfoChanged(eventDto.GameDetails);
            }, MessageType.mi); // when gameDetails update, must trigger mi

            // Outside OnGameEvent, so the tracker's gender is set even when the fixture's feed is
            // unlicensed. The call takes no fixture id, so the tracker holds a single gender for
            // all fixtures.
            _foulTracker.SetGender(eventDto.GameDetails.Gender);
        }

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto eventDto)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveTeamDetails(eventDto));
        }

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDtoV2 eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTeamInfoChangedChanged(eventDto.TeamId, eventDto.TeamInfo);
            }, MessageType.te); // when team info updates, must trigger te
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto eventDto)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveTeamPlayers(eventDto));
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDtoV2 eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTeamPlayersChanged(eventDto.TeamId, eventDto.Players);
            }, MessageType.te); // when team info updates, must trigger te
        }

        private void ApplyEvent(TeamMembersUpdatedEventDto eventDto)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveTeamMembers(eventDto));
        }

        private void ApplyEvent(TeamMembersUpdatedEventDtoV2 eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTeamMembersChanged(eventDto.TeamId, eventDto.Members, _countryRegistry);
            }, MessageType.te); // when team info updates, must trigger te
        }

        private void ApplyEvent(OfficialsUpdatedEventDto eventDto)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveOfficials(eventDto));
        }

        private void ApplyEvent(OfficialsUpdatedEventDtoV2 eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyOfficialsChanged(eventDto.Officials, _countryRegistry);
            }, MessageType.of); // when officials info updates, must trigger of
        }

        /// <summary>
        /// Game rules feed the se message only.
        /// </summary>
        private void ApplyEvent(GameRulesUpdatedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyGameRulesChanged(eventDto.GameRules);
            }, MessageType.se); // when game rules update, must trigger se
        }

        /// <summary>
        /// The early-finish flag is read from the game-state aggregator before the state change. It
        /// assumes that aggregator returns a value with MatchInfo for this fixture; otherwise this
        /// handler throws before anything is applied.
        /// </summary>
        private void ApplyEvent(MatchCompletedEventDto eventDto)
        {
            var gameValue = _gameStateAggregator.GetAggregatedValue(eventDto.FixtureId);
            var isEarlyEnded = gameValue.MatchInfo.MatchFinish == FinishStateDto.Early;

            OnGameEvent(eventDto.FixtureId, value =>
            {
                // su is pushed only by this handler, alongside st, ac and pbp.
                value.ApplyMatchComplete(MatchStatus.Complete, eventDto.UtcEventTime, isEarlyEnded);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.su);
        }

        private void ApplyEvent(MatchFinishedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchFinish(MatchStatus.Finished, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);
        }

        /// <summary>
        /// The early finish carries the game time at which play stopped; the edited variant below
        /// replaces it.
        /// </summary>
        private void ApplyEvent(MatchEarlyFinishedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchEarlyFinish(MatchStatus.Finished, eventDto.UtcEventTime, eventDto.GameTime.GameTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);
        }

        private void ApplyEvent(MatchEarlyFinishEditedEventDto eventDto)
        {
            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchEarlyFinishEdit(MatchStatus.Finished, eventDto.UtcEventTime, eventDto.GameTime.GameTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);
        }

        /// <summary>
        /// Plain status transitions such as cancel, start, pregame, protest and reschedule all go
        /// through ApplyMatchStatusChanged and push st, ac and pbp.
        /// </summary>
        private void ApplyEvent(MatchCancelledEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchStatusChanged(MatchStatus.Cancelled, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Interruptions and delays push st and ac only, without pbp.
        /// </summary>
        private void ApplyEvent(MatchInterruptedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchInterruption(eventDto.UtcEventTime, eventDto.PeriodClockTime, eventDto.Delay, eventDto.InterruptionReason);
            }, MessageType.st, MessageType.ac);

        private void ApplyEvent(MatchStartedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchStatusChanged(MatchStatus.InProgress, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);
        
        private void ApplyEvent(MatchDelayedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchDelay(eventDto.UtcEventTime, eventDto.Delay, eventDto.DelayReason);
            }, MessageType.st, MessageType.ac);
        
        /// <summary>
        /// Cancelling a delay is applied as a delay of zero length with an unspecified reason.
        /// </summary>
        private void ApplyEvent(MatchDelayCanceledEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchDelay(eventDto.UtcEventTime, TimeSpan.Zero, MatchStartDelayReasonDto.Unspecified);
            }, MessageType.st, MessageType.ac);

        private void ApplyEvent(PregameStartedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchStatusChanged(MatchStatus.PreMatch, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(MatchResultProtestedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchStatusChanged(MatchStatus.Protested, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(MatchRescheduledEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyMatchStatusChanged(MatchStatus.Rescheduled, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Score status changes surface only as an action message.
        /// </summary>
        private void ApplyEvent(ScoreStatusChangedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyScoreStatusChanged(eventDto.Status, eventDto.ActionTime);
            }, MessageType.ac);

        private void ApplyEvent(PeriodConfirmedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodEndConfirm(PeriodStatus.Confirmed, eventDto.Period, eventDto.ActionId, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Ending a period also switches the match status to PeriodBreak and pushes box, so period
        /// box totals go out with the period end.
        /// </summary>
        private void ApplyEvent(PeriodFinishedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodEnd(PeriodStatus.Ended, MatchStatus.PeriodBreak, eventDto.Period, eventDto.ActionId, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(PeriodEarlyFinishedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodEnd(PeriodStatus.Ended, MatchStatus.PeriodBreak, eventDto.Period, eventDto.ActionId, eventDto.UtcEventTime, eventDto.GameTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Without an action id there is no period end to edit. The exception is thrown before
        /// OnGameEvent, so nothing is applied or sent and the exception propagates to the
        /// dispatcher.
        /// </summary>
        private void ApplyEvent(PeriodEarlyFinishEditedEventDto eventDto)
        {
            if (!eventDto.ActionId.HasValue)
            {
                throw new InvalidOperationException("Period Action Id does not exist.");
            }

            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodEarlyEndEdit(eventDto.ActionId.Value, eventDto.UtcEventTime, eventDto.GameTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
        }

        /// <summary>
        /// Starting a period sets the match back to InProgress.
        /// </summary>
        private void ApplyEvent(PeriodStartedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodStart(PeriodStatus.Started, MatchStatus.InProgress, eventDto.Period, eventDto.ActionId, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// A new period is set up as Pending while the match is in PeriodBreak. The tracker's
        /// period is switched before recalculating, so foul totals are computed for the new period.
        /// </summary>
        private void ApplyEvent(PeriodSetupEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodSetup(PeriodStatus.Pending, MatchStatus.PeriodBreak, eventDto.Period, eventDto.UtcEventTime);

                _foulTracker.SetPeriod(eventDto.Period.ToAggregatorPeriod());
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Deleting a period setup rolls back to the period the game-state aggregator reports as
        /// current. That is rebuilt here as a PeriodInfoDto from its number, length and overtime
        /// flag, and the handler throws before any change if there is none.
        /// </summary>
        private void ApplyEvent(PeriodSetupDeletedEventDto eventDto)
        {
            var gameValue = _gameStateAggregator.GetAggregatedValue(eventDto.FixtureId);
            if (gameValue.CurrentPeriodInfo == null)
            {
                throw new InvalidOperationException("Current period does not exist.");
            }

            var period = new PeriodInfoDto(gameValue.CurrentPeriodInfo.Period.Number, gameValue.CurrentPeriodInfo.Length,
                gameValue.CurrentPeriodInfo.Period.IsOvertime);

            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodSetupDelete(period, eventDto.UtcEventTime);

                // gameValue is captured by the lambda, so CurrentPeriodInfo is read again when the
                // action runs rather than when this handler was entered.
                _foulTracker.SetPeriod(gameValue.CurrentPeriodInfo.Period);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.st, MessageType.ac, MessageType.pbp);
        }

        private void ApplyEvent(PeriodStartDeletedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodStartedDelete(eventDto.GameActionId, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(PeriodFinishDeletedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPeriodEndedDelete(eventDto.GameActionId, eventDto.Period, eventDto.UtcEventTime);
            }, MessageType.st, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Possession changes push st and ac only.
        /// </summary>
        private void ApplyEvent(PossessionArrowChangedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyPossessionArrowChanged(eventDto);
            }, MessageType.st, MessageType.ac);

        private void ApplyEvent(BallPossessionChangedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyBallPossessionChanged(eventDto);
            }, MessageType.st, MessageType.ac);
        
        /// <summary>
        /// Shot type, player and team assignments change box and play-by-play but not the match
        /// status message, so st is not listed.
        /// </summary>
        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalShotTypeAssigned(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalAllocatedToPlayer(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FieldGoalTeamUpdatedEventDto updatedEventDto)
            => OnGameEvent(updatedEventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalTeamUpdated(updatedEventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Registering, inserting or editing a field goal can change the score, so st is pushed
        /// together with ac, pbp and box.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalEdited(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FieldGoalInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalInserted(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FieldGoalRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFieldGoalRegistered(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Free-throw changes can move the score, so all four types are pushed as with field goals.
        /// </summary>
        private void ApplyEvent(FreeThrowEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFreeThrowEdited(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FreeThrowInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFreeThrowInserted(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FreeThrowResultUpdatedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFreeThrowResultUpdated(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FreeThrowRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFreeThrowRegistered(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);


        /// <summary>
        /// Every challenge event pushes box, because UpdateBoxScore includes the per-period
        /// challenge counts from the challenge counting service.
        /// </summary>
        private void ApplyEvent(HeadCoachChallengeRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengeAdded(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(HeadCoachChallengeOutcomeAssignedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengeOutcomeAssigned(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(HeadCoachChallengeTypeAssignedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengeTypeAssigned(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(HeadCoachChallengeEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengeEdited(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(HeadCoachChallengeInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengeInserted(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(HeadCoachChallengePeriodTimeSetEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyCoachChallengePeriodTimeSet(eventDto);
            }, MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Only a clock adjustment pushes box. Through OnClockGameEvent, that box is computed after
        /// the adjustment is applied.
        /// </summary>
        private void ApplyEvent(ClockAdjustedEventDto eventDto)
            => OnClockGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyClockAdjusted(eventDto.ClockStateAfterAdjustment, eventDto.Adjustment);
            }, MessageType.st, MessageType.ac, MessageType.box); // ms, msc, msct are included in st

        /// <summary>
        /// Starting or stopping the clock needs no box refresh.
        /// </summary>
        private void ApplyEvent(ClockStoppedEventDto eventDto)
            => OnClockGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyClockStopped(eventDto.ClockState);
            }, MessageType.st, MessageType.ac); // ms, msc, msct are included in st

        private void ApplyEvent(ClockStartedEventDto eventDto)
            => OnClockGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyClockStarted(eventDto.ClockState);
            }, MessageType.st, MessageType.ac); // ms, msc, msct are included in st

        /// <summary>
        /// Substitution-group events push ac, pbp and box; the substitutions events below also push
        /// te.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(SubstitutionGroupInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionInserted(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(SubstitutionGroupRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(SubstitutionsEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.te); // may affect player playing status

        private void ApplyEvent(SubstitutionsInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionsInserted(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.te); // may affect player playing status

        private void ApplyEvent(SubstitutionsRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplySubstitutionsRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.te); // may affect player playing status

        /// <summary>
        /// The 24-second-turnover output flag comes from the default game ruleset fetched on each
        /// event, not from a ruleset looked up by this fixture's id.
        /// </summary>
        private void ApplyEvent(TurnoverEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTurnoverEdited(eventDto, _gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(TurnoverInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTurnoverInserted(eventDto, _gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(TurnoverTypeAssignedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTurnoverTypeAssigned(eventDto, _gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Allocation and registration do not take the 24-second flag.
        /// </summary>
        private void ApplyEvent(TurnoverAllocatedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTurnoverAllocated(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(TurnoverRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTurnoverRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyOffensiveFoulTurnoverRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(StealEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyStealEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(StealRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyStealRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(TimeoutEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTimeoutEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.st); // st here because we now have a 0 second long timeout

        private void ApplyEvent(TimeoutInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTimeoutInserted(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.st); // st here because we now have a 0 second long timeout

        private void ApplyEvent(TimeoutRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyTimeoutRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.st); // st here because we (now) have a 0 second long timeout

        /// <summary>
        /// Foul-on events neither recalculate team fouls nor push st.
        /// </summary>
        private void ApplyEvent(FoulOnEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulOnEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FoulOnRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulOnRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Each foul change that can alter team totals is applied first and then followed by a full
        /// recalculation inside the action, so the st sent afterwards can carry the new foul state.
        /// </summary>
        private void ApplyEvent(FoulEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulEdited(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        private void ApplyEvent(FoulInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulInserted(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        /// <summary>
        /// Awarding free throws does not recalculate fouls or push st.
        /// </summary>
        private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulAwarded(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FoulTypeAssignedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulTypeAssigned(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        private void ApplyEvent(FoulAllocatedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulAllocated(eventDto.GameActionId, eventDto.PlayerId, eventDto.UtcEventTime);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        /// <summary>
        /// Only fouls allocated to a player are handled. Other roles are dropped before
        /// OnGameEvent, so nothing is applied, recalculated or sent for them. The person id is
        /// passed where the player id goes.
        /// </summary>
        private void ApplyEvent(FoulAllocatedToPersonEventDto eventDto)
        {
            if (eventDto.Role != PersonRoleDto.Player)
            {
                return;
            }

            OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulAllocated(eventDto.GameActionId, eventDto.PersonId, eventDto.UtcEventTime);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
        }

        private void ApplyEvent(FoulRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulRegistered(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        private void ApplyEvent(FoulDoubleRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFoulDoubleRegistered(eventDto);
                _foulTracker.RecalculateFouls(eventDto.FixtureId, ConstructFoulTrackerModel(eventDto.FixtureId));
            }, MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);

        /// <summary>
        /// Rebuilds the full foul list for the fixture from every stored action message of type
        /// Foul. It reflects the value's current actions, so callers invoke it after applying their
        /// change. Its cost grows with the number of actions in the game.
        /// </summary>
        private Foul[] ConstructFoulTrackerModel(string fixtureId)
        {
            var match = GetOrCreateAggregatedValue(fixtureId);

            return match.GetAllActionMessagesByTvFeed()
                .Where(m => m.ActionType == ActionType.Foul)
                .Select(f => ConstructFoul(match.FixtureId, f))
                .ToArray();
        }

        /// <summary>
        /// Maps one foul action message to the tracker's Foul. Team number 1 becomes Team1, and any
        /// other number becomes Team2. A null Pno gives no person reference. The period carries
        /// only its number and overtime flag, with no length.
        /// </summary>
        private static Foul ConstructFoul(string fixtureId, QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.ActionMessage foul)
        {
            var teamId = foul.TeamNumber == 1 ? TeamIdDto.Team1 : TeamIdDto.Team2;

            // Reverse lookup from feed subtype to action subtype. If no entry has this value,
            // FirstOrDefault yields a default KeyValuePair and Type becomes the default of the key
            // type. If several keys share the value, the first in enumeration order wins.
            var type = ActionMessageTypeTranslationExtensions.ActionSubtypeDtoToActionSubTypeDictionary
                .FirstOrDefault(v => v.Value == foul.SubType)
                .Key;

            return new Foul
            {
                FixtureId = fixtureId,
                Id = foul.ActionDomainId,
                TeamId = teamId,
                PersonReference = foul.Pno == null
                    ? null
                    : new PersonReference
                    {
                        PersonId = foul.Pno,
                        Role = PersonRole.Player
                    },
                Period = new PeriodInfoDto
                {
                    Number = foul.Period,
                    IsOvertime = foul.PeriodType == PeriodType.Overtime
                },
                Type = type
            };
        }

        /// <summary>
        /// Rebounds, blocks and assists all push ac, pbp and box; none of them touch the match
        /// status message.
        /// </summary>
        private void ApplyEvent(ReboundEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyReboundEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(ReboundRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyReboundRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyFreeThrowAutoReboundRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(BlockEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyBlockEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(BlockRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyBlockRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(AssistEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyAssistEdited(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        private void ApplyEvent(AssistRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyAssistRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp, MessageType.box);

        /// <summary>
        /// Jump-ball events push ac and pbp only, with no box refresh.
        /// </summary>
        private void ApplyEvent(JumpBallSituationEditedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyJumpBallSituationEdited(eventDto);
            }, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(JumpBallSituationRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyJumpBallSituationRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(JumpBallSituationInsertedEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyJumpBallSituationInserted(eventDto);
            }, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(JumpBallRecoveredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyJumpBallRecovered(eventDto);
            }, MessageType.ac, MessageType.pbp);

        private void ApplyEvent(JumpBallRegisteredEventDto eventDto)
            => OnGameEvent(eventDto.FixtureId, value =>
            {
                value.ApplyJumpBallRegistered(eventDto);
            }, MessageType.ac, MessageType.pbp);

        /// <summary>
        /// Used outside OnGameEvent. It refreshes then pushes the box message, skipping both while
        /// the value is rebootstrapping.
        /// </summary>
        private void SendUpdatedBoxScore(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            if (value.IsRebootstrapping)
            {
                return;
            }

            UpdateBoxScore(value);
            SendTvFeedLatestUpdate(fixtureId, MessageType.box);
        }

        private void UpdateBoxScore(InVenueFeedAggregatedValue value)
        {
            // Fetches the box score with its per-period breakdown, the scoring statistics and the
            // challenges per period, then stores them together on the value. This only updates the
            // cache; sending is left to the callers.
            var boxScore = _boxScoreProvider.GetBoxScoreWithPeriodBoxScores(value.FixtureId, null, false);
            var scoringStatistics = _scoreProvider.GetScoringStatistics(value.FixtureId);

            var challengesPerPeriod = _headCoachChallengeCountingService.GetChallengesPerPeriod(value.FixtureId);

            value.ApplyBoxScoreUpdated(boxScore, scoringStatistics, challengesPerPeriod.ToArray());
        }

        /// <summary>
        /// Resend last messages based on message types sent to the client.
        /// </summary>
        /// <remarks> 
        /// Returns copies so that the sender may not change the content.
        /// Because action messages are added in between messages, we need to store these in buckets of messages based on previous sequence id.
        /// </remarks>
        private void ResendLastTvFeedMessages(string fixtureId, IBasketballInVenueFeedClient client)
        {
            // Brings one client up to date. It sends the latest clone of each non-sequential type
            // the client subscribes to, in list order, then any missed actions in append mode,
            // then a pending play-by-play. Nothing is sent while the fixture is rebootstrapping.
            var matchReadModel = GetOrCreateAggregatedValue(fixtureId);
            if (matchReadModel.IsRebootstrapping)
            {
                Logger.Error("Client requested messages for a fixture which is being bootstrapped! Cannot re-send last messages.");
                return;
            }

            // Only types the client subscribes to are resent; the list order, not the subscription
            // order, decides the send order.
            var clientQueryMessageTypes = client.SubscribedMessageTypes;

            foreach (var msgType in _nonSequentialResendableMessageTypes)
            {
                if (!clientQueryMessageTypes.Contains(msgType))
                {
                    continue;
                }

                // A type with no cached message yet, such as pbp before any play, is skipped.
                var lastMatchMsg = matchReadModel.GetLastMessageClone(msgType);
                if (lastMatchMsg != null)
                {
                    client.Send(lastMatchMsg);
                }
            }

            // action messages require special treatment, the TvFeed supports the actionId request parameter to only request actions occured after the given (exclusively)
            // this is called "append" mode
            if (clientQueryMessageTypes.Contains(MessageType.ac))
            {
                // Same lock as SendTvFeedLatestActions, so a live push cannot advance this
                // client's sequence id between the read and the update below.
                lock (_actionUpdateSync)
                {
                    var latestSequenceId = matchReadModel.LatestActionSequenceId;

                    // + On first connect to Tvfeed, Client sets LastActionSequenceId to the Aggregator latestSequenceId, this means that the client is not interested in any action messages that already happened.
                    //   i.e., On the client, they connected too late to observe any past actions - they should know by looking at their current representation of the game state
                    // + The LastActionSequenceId will be saved and sent to the client upon a disconnection (in case the library itself crashes or is restarted), 
                    //   we can then re-send all of the intermediate messages based on the sequence id's (i.e. how many actions the client missed whilst they were disconnected)
                    // + We then populate the required retrospective action messages, whilst updates the LastActionSequenceId of the client to the latest value.
                    if (!client.LastActionSequenceId.HasValue)
                    {
                        client.LastActionSequenceId = latestSequenceId;
                    }
                    else
                    {
                        // Example: client at 42, fixture at 50. The actions after 42 are fetched,
                        // the client is moved to 50 before sending, and then those actions are
                        // sent in the order returned.
                        var actionMessages = matchReadModel.GetActionMessages(client.LastActionSequenceId.Value);
                        client.LastActionSequenceId = latestSequenceId;
                        
                        foreach (var actionMessage in actionMessages)
                        {
                            client.Send(actionMessage);
                        }
                    }
                }
            }

            #region PlayByPlayForStats

            // check for any play by play messages to be resent.
            if (client.PlayByPlayOnConnectPending)
            {
                // resend last play by play message if client requests it
                var playByPlayMsg = matchReadModel.GetLastMessageClone(MessageType.pbp);
                // The pending flag is cleared only when a cached play-by-play exists; otherwise it
                // stays set and the next resend for this client tries again.
                if (playByPlayMsg != null)
                {
                    client.PlayByPlayOnConnectPending = false;
                    client.Send(playByPlayMsg);
                }
            }
            #endregion
        }

        private void SendTvFeedLatestActions(string fixtureId)
        {
            // Pushes newly stored actions to every action subscriber, each starting from its own
            // last sequence id.
            var matchReadModel = GetOrCreateAggregatedValue(fixtureId);

            // don't notify subscribers during rebootstrapping
            if (matchReadModel.IsRebootstrapping)
            {
                return;
            }

            lock (_actionUpdateSync)
            {
                // Read once under the lock, so every client in this pass is advanced to the same
                // id.
                var latestActionSequenceId = matchReadModel.LatestActionSequenceId;

                // find all clients subscribed to this type of action message
                foreach (var client in GetClientsSubscribedToMessage(MessageType.ac))
                {
                    // A client seen for the first time starts at the latest id. The fetch below
                    // then asks for actions after that id, so it receives only later ones.
                    if (!client.LastActionSequenceId.HasValue)
                    {
                        client.LastActionSequenceId = latestActionSequenceId;
                    }

                    // get actions with sequenceId bigger than client's lastSequenceId, but equal to or smaller than our latest action sequenceId
                    // ActionMessages are stored after the last sent lastSequence id!!!
                    var actionMessages = matchReadModel.GetActionMessages(client.LastActionSequenceId.Value);

                    // update the client's last sent sequence id to the latest value
                    client.LastActionSequenceId = latestActionSequenceId;

                    // The sequence id is advanced before sending, so if a send throws, the
                    // remaining actions in this batch are not fetched again for that client.
                    foreach (var lastActionMessage in actionMessages)
                    {
                        client.Send(lastActionMessage);
                    }
                }
            }
        }

        private void SendTvFeedLatestUpdate(string fixtureId, MessageType messageType)
        {
            // Pushes the latest cached message of one type to all its subscribers.
            var matchReadModel = GetOrCreateAggregatedValue(fixtureId);

            //don't notify subscribers during re-bootstrapping
            if (matchReadModel.IsRebootstrapping)
            {
                return;
            }

            // One clone is made per call and the same instance is sent to every subscribed client.
            var lastUpdateClone = matchReadModel.GetLastMessageClone(messageType);

            // Null when the fixture has never produced this type, in which case nothing is sent.
            if (lastUpdateClone == null)
            {
                return;
            }

            // find all clients subscribed to this type of message
            foreach (var client in GetClientsSubscribedToMessage(messageType))
            {
                // The subscriber list is a copy taken under the lock, so sending here does not
                // hold _messageSubscribersSync.
                client.Send(lastUpdateClone);
            }
        }

        #region In Venue Feed Client Manager

        private void ManagerOnClientConnected(object sender, InVenueFeedClientEventArgs e)
        {
            // The cast throws if the connected client is not a basketball feed client.
            var client = (IBasketballInVenueFeedClient)e.Client;
            // Attached before StartListening so that the subscription change reported once the
            // client starts listening reaches ClientOnSubscribedMessageTypesChanged.
            client.SubscribedMessageTypesChanged += ClientOnSubscribedMessageTypesChanged;
            client.StartListening();
        }

        /// <summary>
        /// Resend last match messages if subscription changes, if this is due to a new connection we'll resend the latest for that type of messages
        /// </summary>
        private void ClientOnSubscribedMessageTypesChanged(object sender, EventArgs e)
        {
            // Runs whenever a client reports new subscribed types; the sender is the client
            // itself.
            var client = (IBasketballInVenueFeedClient)sender;

            // Only adds the client to the sets for its current types; types the client dropped
            // keep it in their sets until it disconnects.
            SubscribeClientToMessage(client, client.SubscribedMessageTypes);

            // Only re-send latest messages if we're tracking a fixture
            if (!string.IsNullOrEmpty(_currentFixtureId))
            {
                // Every subscription change resends the cached messages for all currently
                // subscribed types, not only the newly added ones.
                ResendLastTvFeedMessages(_currentFixtureId, client);
            }
        }

        private void ClientOnDisconnected(object sender, InVenueFeedClientEventArgs tvFeedClientEventArgs)
        {
            var client = (IBasketballInVenueFeedClient)tvFeedClientEventArgs.Client;
            // Removes the client from every set so later pushes skip it; its action sequence id
            // stays on the client object.
            UnsubscribeClientFromMessages(client);
        }

        #endregion

        #region Subscribe To Messages

        /// <summary>
        /// Empties every set but keeps the keys, so later subscriptions reuse the existing sets.
        /// </summary>
        private void UnsubscribeAllClients()
        {
            lock (_messageSubscribersSync)
            {
                foreach (var message in _messageSubscribers)
                {
                    _messageSubscribers[message.Key].Clear();
                }
            }
        }

        /// <summary>
        /// Removal from a set that does not contain the client has no effect, so this is applied to
        /// every message type without checking.
        /// </summary>
        private void UnsubscribeClientFromMessages(IBasketballInVenueFeedClient client)
        {
            lock (_messageSubscribersSync)
            {
                foreach (var message in _messageSubscribers)
                {
                    _messageSubscribers[message.Key].Remove(client);
                }
            }
        }

        /// <summary>
        /// Creates the set for a message type on first use, then adds the client. Adding an already
        /// present client changes nothing.
        /// </summary>
        private void SubscribeClientToMessage(IBasketballInVenueFeedClient client, ReadOnlySet<MessageType> messagesTypes)
        {
            lock (_messageSubscribersSync)
            {
                foreach (var messageType in messagesTypes)
                {
                    if (!_messageSubscribers.ContainsKey(messageType))
                    {
                        _messageSubscribers.Add(messageType, new HashSet<IBasketballInVenueFeedClient>());
                    }

                    _messageSubscribers[messageType].Add(client);
                }
            }
        }

        /// <summary>
        /// Returns a snapshot list taken under the lock. Callers can iterate and send without
        /// holding the lock while other threads subscribe or unsubscribe. An unknown type yields an
        /// empty list.
        /// </summary>
        private List<IBasketballInVenueFeedClient> GetClientsSubscribedToMessage(MessageType messageType)
        {
            lock (_messageSubscribersSync)
            {
                return _messageSubscribers.TryGetValue(messageType, out var value)
                    ? value.ToList()
                    : new List<IBasketballInVenueFeedClient>();
            }
        }

        /// <summary>
        /// This is intended to allow for mocking during testing
        /// </summary>
        internal Dictionary<MessageType, HashSet<IInVenueFeedClient>> GetAllSubscriptions()
        {
            lock (_messageSubscribersSync)
            {
                // Builds new dictionaries and new sets typed to the base client interface, so
                // callers can inspect the subscriptions without mutating the internal map.
                var allSubscriptions = new Dictionary<MessageType, HashSet<IInVenueFeedClient>>();
                foreach (var messageType in _messageSubscribers)
                {
                    allSubscriptions[messageType.Key] = new HashSet<IInVenueFeedClient>(_messageSubscribers[messageType.Key].Cast<IInVenueFeedClient>());
                }
                return allSubscriptions;
            }
        }
        #endregion
    }
}
