/*
 * Keeps one MatchValue per fixture id up to date from the game event stream and serves it to hub
 * callers as view models and query results. The constructor registers a handler for each event
 * type with the base dispatcher. Nearly every handler goes through OnInGameAction, which locks the
 * match, attaches an EventsProxy that carries the event's correlation id, runs the change and then
 * detaches the proxy. MatchValue reports its changes through that proxy, which forwards them to
 * this class's public events unless the match is rebootstrapping. Events that change fouls are
 * followed by a full recalculation in the foul tracker, built from the match's current fouls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using GameSetup = QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match {
    /// <summary>
    /// Read model for the match screen. State lives in MatchValue instances that the base class
    /// creates on demand per fixture id through CreateAggregatedValue. Handlers here change that
    /// state. Queries read it, some under the match lock and some directly. Notifications flow out
    /// through the events declared below.
    /// </summary>
    public sealed class MatchReadModelAggregator : ReadModelAggregatorBase<MatchValue>, IMatchAggregator, IFlagsCounter,
                                                    IMatchEventsHandler {
        private readonly IGameDataManager _gameDataManager;
        private readonly LiveStatsWebcastUrlFormatter _webcastUrlFormatter;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        private readonly IFreeThrowSuggestionCalculator _freeThrowSuggestionCalculator;
        private readonly IFoulTracker _foulTracker;
        private readonly IActionsFlagger _actionsFlagger;
        /// <summary>
        /// Used only to work out player placements for a game action in GetPlayerPlacements; it is
        /// passed through to the match value rather than queried here.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtReadModelAggregator;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        /// <summary>
        /// Per-fixture report settings; Get reads the names format from it when settings exist and
        /// leaves the view model's default otherwise.
        /// </summary>
        private readonly IReportsSettingsRepository _reportSettingsRepository;
        /// <summary>
        /// Source of the read-only match information that is laid over the match after a
        /// rebootstrap and before each view model is built.
        /// </summary>
        private readonly ISetupDataProvider _setupDataProvider;
        /// <summary>
        /// Turns older event shapes (the non-V2 game details, team info, players and team members
        /// events) into their V2 form so that only one handler per kind does the work.
        /// </summary>
        private readonly IEventBackwardsResolver _eventBackwardsResolver;
        /// <summary>
        /// Separate game-state read model that the period handlers query for the current, requested
        /// or deleted period, since those events carry only a period reference.
        /// </summary>
        private readonly IGameStateAggregator _gameStateAggregator;
        private readonly IHeadCoachChallengeCountingService _headCoachChallengeCountingService;

        /// <summary>
        /// None of the events below is raised directly by this class's handlers. Each is fired only
        /// from a private Raise method, and those are called only by EventsProxy when the match is
        /// not rebootstrapping. Each event args object carries the correlation id of the event
        /// being processed and the fixture id.
        /// </summary>
        public event EventHandler<ActionContainerAddedEventArgs> GameActionAdded;

        public event EventHandler<ActionContainerUpdatedEventArgs> GameActionUpdated;

        public event EventHandler<ActionContainersUpdatedEventArgs> GameActionsUpdated;

        public event EventHandler<ActionContainerInsertedEventArgs> GameActionInserted;

        public event EventHandler<ActionContainerRemovedEventArgs> GameActionRemoved;

        public event EventHandler<ScoreBoardsUpdatedEventArgs> ScoreBoardsUpdated;

        public event EventHandler<GameClockUpdatedEventArgs> GameClockUpdated;

        public event EventHandler<PlayersUpdatedEventArgs> PlayersUpdated;

        public event EventHandler<TeamMembersUpdatedEventArgs> TeamMembersUpdated;

        public event EventHandler<MatchStateChangedEventArgs> MatchStateChanged;

        public event EventHandler<GameMessageChangedEventArgs> GameMessageChanged;

        public event EventHandler<CurentPeriodShotMarkersUpdatedEventArgs> ShotMarkersForCurrentPeriodUpdated;

        public event EventHandler<AndOneSituationChangedEventArgs> AndOneSituationChanged;

        public event EventHandler<ScoreStatusChangedEventArgs> ScoreStatusChanged;

        public event EventHandler<MatchSheduledDateChangedEventArgs> ScheduledDateChanged;

        public event EventHandler<MatchSpectatorsCountChangedEventArgs> SpectatorsCountChanged;

        public event EventHandler<ContainersReorderRequestEventArgs> ContainersReorderRequest;

        public event EventHandler<MatchConfigurationUpdatedArgs> MatchConfigurationsUpdated;

        public event EventHandler<PlayerEjectedEventArgs> PlayerEjected;

        public event EventHandler<TeamMemberDisqualifiedEventArgs> TeamMemberDisqualified;

        public event EventHandler<CommentsUpdatedArgs> CommentsUpdated;

        /// <summary>
        /// Raised after foul changes when MatchValue decides a team has reached its last foul
        /// before the bonus; the check itself is requested by the foul handlers through
        /// NotifyIfLastFoulBeforeBonus.
        /// </summary>
        public event EventHandler<LastFoulBeforeBonusReachedArgs> LastFoulBeforeBonusReached;

        /// <summary>
        /// Raised when MatchValue reports that a team has reached its last timeout; every timeout
        /// add, insert or edit runs that check as a second step.
        /// </summary>
        public event EventHandler<LastTimeoutReachedArgs> LastTimeoutReached;

        public event EventHandler<FinalTwoMinutesAdjustmentArgs> FinalTwoMinutesAdjustment;

        public event EventHandler<PeriodShootingDirectionsUpdatedArgs> PeriodShootingDirectionsUpdated;

        /// <summary>
        /// Its args include the free-throw suggestions for the edited foul, fetched at raise time
        /// through GetFreeThrowSuggestions.
        /// </summary>
        public event EventHandler<FoulEditedEventArgs> FoulEdited;

        /// <summary>
        /// May be null; Get adds a power-supply status to the view model only when a provider is
        /// present.
        /// </summary>
        public IPowerSupplyStatusProvider PowerSupplyStatusProvider { get; }

        public MatchReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber,
                                        IPowerSupplyStatusProvider powerSupplyStatusProvider,
                                        IGameDataManager gameDataManager,
                                        LiveStatsWebcastUrlFormatter webcastUrlFormatter,
                                        IGameRulesetProvider gameRulesetProvider,
                                        IFreeThrowSuggestionCalculator freeThrowSuggestionCalculator,
                                        IFoulTracker foulTracker, IActionsFlagger actionsFlagger,
                                        PlayersOnCourtReadModelAggregator playersOnCourtReadModelAggregator,
                                        IActiveLicenseProvider activeLicenseProvider,
                                        IReportsSettingsRepository reportSettingsRepository,
                                        ISetupDataProvider setupDataProvider,
                                        IEventBackwardsResolver eventBackwardsResolver,
                                        IGameStateAggregator gameStateAggregator,
                                        IHeadCoachChallengeCountingService headCoachChallengeCountingService)
            : base(eventStreamSubscriber) {
            // Dependencies are stored before any dispatcher registration below, so no handler can
            // run against an unset field.
            _gameDataManager = gameDataManager;
            _webcastUrlFormatter = webcastUrlFormatter;
            _gameRulesetProvider = gameRulesetProvider;
            _freeThrowSuggestionCalculator = freeThrowSuggestionCalculator;
            _foulTracker = foulTracker;
            PowerSupplyStatusProvider = powerSupplyStatusProvider;
            _actionsFlagger = actionsFlagger;
            _playersOnCourtReadModelAggregator = playersOnCourtReadModelAggregator;
            _activeLicenseProvider = activeLicenseProvider;
            _reportSettingsRepository = reportSettingsRepository;
            _setupDataProvider = setupDataProvider;
            _eventBackwardsResolver = eventBackwardsResolver;
            _gameStateAggregator = gameStateAggregator;
            _headCoachChallengeCountingService = headCoachChallengeCountingService;

            // Each V1 setup event has a matching V2 registration. The V1 overloads convert through
            // the backwards resolver and call the V2 overload, so both shapes end up in the same
            // state change.
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGameInformationUpdated);
            Dispatcher.Register<DataContracts.Events.GameSetup.GeneralGameDetailsUpdatedEventDtoV2>(this, OnGameInformationUpdated);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamInfoUpdated);
            Dispatcher.Register<DataContracts.Events.GameSetup.TeamGeneralInfoUpdatedEventDtoV2>(this, OnTeamInfoUpdated);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnPlayersUpdated);
            Dispatcher.Register<DataContracts.Events.GameSetup.TeamPlayersUpdatedEventDtoV2>(this, OnPlayersUpdated);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, OnTeamMembersUpdated);
            Dispatcher.Register<DataContracts.Events.GameSetup.TeamMembersUpdatedEventDtoV2>(this, OnTeamMembersUpdated);
            Dispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, OnTeamBenchLocationUpdated);
            Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, OnTeamShootingDirectionUpdated);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameRulesUpdated);
            Dispatcher.Register<CommentsUpdatedEventDto>(this, OnCommentsUpdated);
            Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);
            Dispatcher.Register<PregameStartedEventDto>(this, OnPregameStarted);
            Dispatcher.Register<MatchDelayedEventDto>(this, OnMatchDelayed);
            Dispatcher.Register<MatchDelayCanceledEventDto>(this, OnMatchDelayCanceled);
            Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted);
            Dispatcher.Register<MatchInterruptedEventDto>(this, OnMatchInterrupted);
            Dispatcher.Register<MatchCancelledEventDto>(this, OnMatchCancelled);
            Dispatcher.Register<MatchFinishedEventDto>(this, OnMatchFinished);
            Dispatcher.Register<MatchEarlyFinishedEventDto>(this, OnMatchEarlyFinished);
            Dispatcher.Register<MatchEarlyFinishEditedEventDto>(this, OnMatchEarlyFinishEdited);
            // Completed is handled inline: state and game-complete marker are set in one locked
            // step, using the event's UTC time for the marker.
            Dispatcher.Register<MatchCompletedEventDto>(this, @event => OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                    match => {
                        match.SetMatchState(MatchStateDto.Completed);
                        match.AddGameComplete(@event.UtcEventTime);
                    }));
            Dispatcher.Register<PeriodSetupEventDto>(this, OnPeriodSetup);
            Dispatcher.Register<PeriodStartedEventDto>(this, OnPeriodStarted);
            Dispatcher.Register<PeriodFinishedEventDto>(this, OnPeriodFinished);
            Dispatcher.Register<PeriodEarlyFinishedEventDto>(this, OnPeriodEarlyFinished);
            Dispatcher.Register<PeriodEarlyFinishEditedEventDto>(this, OnPeriodEarlyFinishEdited);
            Dispatcher.Register<PeriodConfirmedEventDto>(this, OnPeriodConfirmed);
            // The three period deletion events share the ApplyEvent name with the game-action
            // handlers, but they first read period info from the game-state aggregator and throw
            // when it is missing.
            Dispatcher.Register<PeriodSetupDeletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartDeletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodFinishDeletedEventDto>(this, ApplyEvent);

            // All three clock events replace the match clock with a state carried by the event;
            // none of them computes time here.
            Dispatcher.Register<ClockStartedEventDto>(this, OnClockStarted);
            Dispatcher.Register<ClockStoppedEventDto>(this, OnClockStopped);
            Dispatcher.Register<ClockAdjustedEventDto>(this, OnClockAdjusted);

            // Foul events. Several of these handlers follow the match update with a full foul
            // recalculation in the foul tracker, and some then ask the match whether a team
            // reached its last foul before bonus.
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulIsCompensatedSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedToPersonEventDto>(this, ApplyEvent);

            Dispatcher.Register<FightingFoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FightingFoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FightParticipantAddedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FightParticipantRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FightingTypeSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<FightingFreeThrowsAwardedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAwardedToTeamMemberEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamMemberFoulRemovedEventDto>(this, ApplyEvent);

            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);

            Dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsInsertedEventDto>(this, ApplyEvent);

            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalTeamUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<HeadCoachChallengeRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeOutcomeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengeEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<HeadCoachChallengePeriodTimeSetEventDto>(this, ApplyEvent);

            // Action-level events that act on existing game actions by id regardless of their
            // kind: remove, confirm, hold, relocate, retime, reflag, and reorder.
            Dispatcher.Register<GameActionRemovedEventDto>(this, OnGameActionRemoved);
            Dispatcher.Register<GameActionConfirmedEventDto>(this, OnGameActionConfirmed);
            Dispatcher.Register<ActionOnHoldChangedEventDto>(this, OnActionOnHoldChanged);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, OnGameActionFieldLocationModified);
            Dispatcher.Register<GameActionTimeModifiedEventDto>(this, OnGameActionOccurrenceMomentModified);
            Dispatcher.Register<DataContracts.Events.Flagging.GameActionsFlagsModifiedEventDto>(this, OnEventsFlagsModified);
            Dispatcher.Register<BallPossessionChangedEventDto>(this, OnBallPossessionChanged);
            Dispatcher.Register<PossessionArrowChangedEventDto>(this, OnPossessionArrowChanged);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, OnStartingFiveUpdated);
            Dispatcher.Register<StartingFiveEditedEventDto>(this, OnStartingFiveEdited);
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, OnLicenseOptionsSet);
            Dispatcher.Register<ScoreStatusChangedEventDto>(this, OnScoreStatusChanged);
            Dispatcher.Register<GameActionsMovedEventDto>(this, OnGameActionsMoved);

            Dispatcher.Register<ParticipationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ParticipationPlayerAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ParticipationPlayerUnassignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ParticipationEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ParticipationInsertedEventDto>(this, ApplyEvent);

            // Subscribed last, after all dispatcher registrations. The tracker's recalculated
            // results come back through OnFoulsUpdated.
            _foulTracker.FoulsUpdated += OnFoulsUpdated;
        }

        /// <summary>
        /// Applies foul totals pushed by the foul tracker. It is not an event from the stream, so
        /// it has no correlation id of its own; a new Guid is used for any notifications that
        /// UpdateFouls raises.
        /// </summary>
        private void OnFoulsUpdated(object sender, FoulsUpdatedEventArgs e) {
            var match = GetOrCreateAggregatedValue(e.FixtureId);

            // Events is replaced here directly rather than through OnInGameAction. The proxy still
            // honours the match's rebootstrapping flag, so notifications from UpdateFouls are
            // dropped while rebootstrapping.
            match.Events = new EventsProxy(Guid.NewGuid(), e.FixtureId, match.IsRebootstrapping, this);

            match.UpdateFouls(e.CalculatedFoulsModel);
        }

        private void OnGameInformationUpdated(GeneralGameDetailsUpdatedEventDto @event) {
            // V1 details are converted to the V2 shape and handled by the overload below, so both
            // versions follow the same path.
            OnGameInformationUpdated(_eventBackwardsResolver.ResolveGameDetails(@event));
        }

        private void OnGameInformationUpdated(DataContracts.Events.GameSetup.GeneralGameDetailsUpdatedEventDtoV2 @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.SetGeneralGameInfo(@event.GameDetails); });
            // The foul tracker is given the game's gender after the match has taken the new
            // details; this runs outside the match lock.
            _foulTracker.SetGender(@event.GameDetails.Gender);
        }

        /// <summary>
        /// Clear runs directly on the match value, not through OnInGameAction, so no events proxy
        /// is attached by this handler and the match lock is not taken here.
        /// </summary>
        private void OnFixtureCleared(FixtureClearedEventDto @event) {
            GetOrCreateAggregatedValue(@event.FixtureId).Clear();
        }

        private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event) {
            // License options are stored directly on the match value, outside OnInGameAction, so
            // no proxy or correlation id is attached for this change.
            var matchValue = GetOrCreateAggregatedValue(@event.FixtureId);
            matchValue.SetLicenseOptions(@event.Options);
        }

        private void OnGameActionsMoved(GameActionsMovedEventDto @event) {
            // The moved ids are placed after the target action id. MovedByUser is passed through
            // for MatchValue to act on.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.MoveGameActions(@event.TargetEventIdToInsertAfter, @event.GameEventIds, @event.MovedByUser); });
        }

        private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => { match.SetScoreStatus(@event.Status); });
        }

        private void OnPregameStarted(PregameStartedEventDto @event) {
            // Match state handlers only set a MatchStateDto value inside the locked wrapper;
            // notifications, if any, come from MatchValue through the proxy.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetMatchState(MatchStateDto.PreGame); });
        }

        private void OnMatchDelayed(MatchDelayedEventDto @event) {
            // Delay carries both its length and reason; CancelDelayMatch takes no arguments and
            // undoes the current delay.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.DelayMatch(@event.Delay, @event.DelayReason); });
        }

        private void OnMatchDelayCanceled(MatchDelayCanceledEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => { match.CancelDelayMatch(); });
        }

        private void OnMatchStarted(MatchStartedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetMatchState(MatchStateDto.InGame); });
        }

        private void OnMatchInterrupted(MatchInterruptedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.InterruptMatch(@event.InterruptionReason); });
        }

        private void OnMatchCancelled(MatchCancelledEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetMatchState(MatchStateDto.Cancelled); });
        }

        private void OnMatchFinished(MatchFinishedEventDto @event) {
            // A regular finish sets the Finished state with FinishStateDto.Regular and adds a
            // game-end marker stamped with the event's UTC time.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.SetMatchState(MatchStateDto.Finished, FinishStateDto.Regular);
                match.AddGameEnd(@event.UtcEventTime);
            });
        }

        private void OnMatchEarlyFinished(MatchEarlyFinishedEventDto @event) {
            // An early finish differs from a regular one in two ways: FinishStateDto.Early, and a
            // marker that records the in-game time (converted with ToHubInGameTime) and the reason
            // instead of a wall-clock time.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.SetMatchState(MatchStateDto.Finished, FinishStateDto.Early);
                match.AddGameEarlyEnd(@event.GameTime.ToHubInGameTime(), @event.Reason);
            });
        }

        private void OnMatchEarlyFinishEdited(MatchEarlyFinishEditedEventDto @event) {
            // Only the early finish's game time and reason are edited; the match state set by
            // OnMatchEarlyFinished is left as it is.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.EditGameEarlyEnd(@event.GameTime.ToHubInGameTime(), @event.Reason); });
        }

        private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event) {
            // Both teams' starting fives are written before participations are recalculated, so
            // the recalculation sees the complete line-ups. Everything runs in a single locked
            // step.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.UpdateStartingFive(TeamIdDto.Team1, @event.Team1StartingFive);
                match.UpdateStartingFive(TeamIdDto.Team2, @event.Team2StartingFive);
                match.RecalculateParticipations();
            });
        }

        private void OnStartingFiveEdited(StartingFiveEditedEventDto @event) {
            // Same order as the update handler: both teams are edited first, then participations
            // are recalculated once.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.EditStartingFive(TeamIdDto.Team1, @event.Team1StartingFive);
                match.EditStartingFive(TeamIdDto.Team2, @event.Team2StartingFive);
                match.RecalculateParticipations();
            });
        }

        /// <summary>
        /// Returns the flagged action count, optionally plus incomplete actions. Example: 3 flagged
        /// actions and 2 incomplete ones give 5 when includeIncompleteActions is true and 3
        /// otherwise.
        /// </summary>
        public int GetFlagCount(string fixtureId, bool includeIncompleteActions) {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            // Note, this is synchronised as data may be processed, which updates the flag of an action
            lock(aggregatedValue) {
                // Both counts are read inside one lock, so the sum comes from a single consistent
                // state of the match.
                var flagCount = aggregatedValue.GetFlagCount();
                return includeIncompleteActions ? flagCount + aggregatedValue.GetIncompleteActionsCount() : flagCount;
            }
        }

        /// <summary>
        /// Builds the full match view model. It blocks until bootstrap completes, then builds the
        /// core model under the match lock. Fields from other sources are filled in afterwards,
        /// without the lock: fixture mapping, webcast URL, report and display name formats, power
        /// status, team sides and post-game edit permission.
        /// </summary>
        public MatchViewModel Get(string fixtureId, bool postGameEdits = false) {
            Logger.Info("Getting match view model for fixture " + fixtureId);
            var altavelMatch = GetOrCreateAggregatedValue(fixtureId);
            // Waiting happens before the lock is taken, so a caller never holds the match lock
            // while bootstrap is still running.
            altavelMatch.WaitUntilBootstrapCompleted();
            MatchViewModel viewModel;
            // Built under the match lock, as events for the fixture change the match while it is read.
            lock(altavelMatch) {
                // Read-only setup information is reapplied on every Get, so the view model
                // reflects the current local setup even if it changed since the last rebootstrap.
                ApplyReadOnlyDataFromLocalStorage(altavelMatch);
                viewModel = altavelMatch.ConstructViewModel();
            }
            // Everything from here on runs after the lock has been released and changes only the
            // returned view model, not the match value.
            viewModel.OriginalFixtureId = _gameDataManager.GetOriginalFixtureId(fixtureId);
            viewModel.Configuration.GameType = altavelMatch.GeneralGameInfo.GameType;
            // The URL is empty for test games and when the formatter is disabled. It is also empty
            // when the formatter returns null, because of the null-coalescing fallback, so
            // WebcastUrl is never null here.
            viewModel.WebcastUrl = !viewModel.IsTestGame && _webcastUrlFormatter.UseWebcastUrl
                                       ? _webcastUrlFormatter.FormatWebcastUrl(
                                                 altavelMatch.GeneralGameInfo.LeagueAbbreviation,
                                                 altavelMatch.GeneralGameInfo.Id.StatsEngineId.ToString()) ?? string.Empty
                                       : string.Empty;

            var reportGeneratorSettings = _reportSettingsRepository.Get(fixtureId);

            // Without stored report settings, ReportsNamesFormat keeps whatever ConstructViewModel
            // set.
            if (reportGeneratorSettings != null) {
                viewModel.ReportsNamesFormat = reportGeneratorSettings.NamesFormat.ToEventNamesFormat();
            }

            var game = _gameDataManager.GetGame(fixtureId);

            // GetGame's result is dereferenced without a null check, so Get expects the game data
            // manager to know every fixture it is asked for.
            viewModel.DisplayNamesFormat = game.UiNamesFormat.ToEventNamesFormat();
            viewModel.GameKind = game.GameKind.ToHubGameKind();

            if (PowerSupplyStatusProvider != null) {
                viewModel.PowerSupplyStatus = new PowerSupplyStatusViewModel(PowerSupplyStatusProvider.Status);
            }

            // Locally stored team sides override the sides computed by the match. Each side is
            // replaced only when its own value is present, so one side can be overridden while the
            // other keeps its computed value.
            var additionalLocalData = game.GetSportData<LocalData>();
            viewModel.TeamSide.Team1Side = additionalLocalData?.TeamOneSide != null
                                               ? additionalLocalData.TeamOneSide.ToEventLocation()
                                               : viewModel.TeamSide.Team1Side;
            viewModel.TeamSide.Team2Side = additionalLocalData?.TeamTwoSide != null
                                               ? additionalLocalData.TeamTwoSide.ToEventLocation()
                                               : viewModel.TeamSide.Team2Side;

            // Post-game means the match is Completed, is not a test game, and the stored game is
            // marked as a post-game edit.
            var isPostGame = altavelMatch.MatchState == MatchStateDto.Completed && !viewModel.IsTestGame &&
                                    game.IsPostGameEdit;
            var allowsEditPostGameFixture = _activeLicenseProvider.GetActiveLicense()
                    .Allow(LicenseOptionName.AllowPostGameEdits);

            // All three conditions must hold. Example: a completed, licensed post-game fixture
            // still gets false when the caller passes postGameEdits = false, which is the default.
            viewModel.AllowPostGameEdits = isPostGame && allowsEditPostGameFixture && postGameEdits;

            return viewModel;
        }

        /// <summary>
        /// Read directly from the match value without taking the match lock.
        /// </summary>
        public bool IsInstantMessagingEnabled(string fixtureId) {
            var matchValue = GetOrCreateAggregatedValue(fixtureId);
            return matchValue.IsInstantMessagingEnabled();
        }

        public void RefreshMatchConfiguration(string fixtureId) {
            // Not triggered by a stream event, so a fresh Guid serves as the correlation id for
            // any notifications the refresh raises.
            OnInGameAction(Guid.NewGuid(), fixtureId, match => { match.RefreshMatchConfiguration(); });
        }

        /// <summary>
        /// Takes the match lock. RaiseFoulEdited calls this while OnInGameAction already holds that
        /// lock on the same thread; C# lock is re-entrant for the owning thread, so that path does
        /// not block on itself.
        /// </summary>
        public FreeThrowSuggestionModel GetFreeThrowSuggestions(string fixtureId, int foulId) {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock(aggregatedValue) {
                return aggregatedValue.GetFreeThrowSuggestions(foulId);
            }
        }

        /// <summary>
        /// Unlike GetFreeThrowSuggestions, this reads the match value without taking its lock.
        /// </summary>
        public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(string fixtureId, int foulId) {
            return GetOrCreateAggregatedValue(fixtureId).GetDetailedFreeThrowSuggestions(foulId);
        }

        /// <summary>
        /// The players-on-court aggregator is handed to the match value, which combines it with the
        /// given game action.
        /// </summary>
        public PlayerPlacementViewModel GetPlayerPlacements(string fixtureId, int gameActionId) {
            return GetOrCreateAggregatedValue(fixtureId).GetPlayerPlacements(gameActionId,
                                                                            _playersOnCourtReadModelAggregator);
        }

        /// <summary>
        /// The query methods from here to GetGameTime forward straight to the match value without
        /// locking; each creates the match value if the fixture has not been seen yet.
        /// </summary>
        public ActionContainerViewModel FindActionContainer(string fixtureId, int actionId) {
            return GetOrCreateAggregatedValue(fixtureId).FindGameActionContainer(actionId);
        }

        public bool IsNoReboundSituationAvailable(string fixtureId, TeamIdDto teamId,
                                                  GameActionRelativePositionDto position) {
            return GetOrCreateAggregatedValue(fixtureId).IsNoReboundSituationAvailable(teamId, position);
        }

        public Team GetTeam(string fixtureId, TeamIdDto teamId) {
            return GetOrCreateAggregatedValue(fixtureId).GetTeam(teamId);
        }

        /// <summary>
        /// Returns null when no general game info has been set yet, because of the null-conditional
        /// access.
        /// </summary>
        public CourtTypeDto? GetCourtType(string fixtureId) {
            return GetOrCreateAggregatedValue(fixtureId).GeneralGameInfo?.CourtType;
        }

        public Guid? GetLastFreeThrowContainerSetId(string fixtureId) {
            return GetOrCreateAggregatedValue(fixtureId).GetLastFreeThrowContainerSetId();
        }

        public int[] GetPrimaryGameActionIdsByContainers(string fixtureId, int[] containerIds) {
            return GetOrCreateAggregatedValue(fixtureId).GetPrimaryGameActionIdsByContainers(containerIds);
        }

        public int GetLastPrimaryAction(string fixtureId, int containerId) {
            return GetOrCreateAggregatedValue(fixtureId).GetLastPrimaryAction(containerId);
        }

        public ActionContainerViewModel GetLatestGameActionContainer(string fixtureId) {
            return GetOrCreateAggregatedValue(fixtureId).GetLatestGameActionContainer();
        }

        public GameTimeViewModel GetGameTime(string fixtureId) {
            return GetOrCreateAggregatedValue(fixtureId).GetGameTime();
        }

        private void OnGameRulesUpdated(GameRulesUpdatedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateGameRules(@event.GameRules); });
        }

        private void OnCommentsUpdated(CommentsUpdatedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetComments(@event.Comments); });
        }

        /// <summary>
        /// The current period comes from the game-state aggregator. When no period is current, the
        /// handler falls back to regular period 1 with Pending status, so directions set before the
        /// game starts go to the first period.
        /// </summary>
        private void OnTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto @event) {
            var game = _gameStateAggregator.GetAggregatedValue(@event.FixtureId);
            var period = game.CurrentPeriodInfo?.Period ?? Basketball.Aggregators.Common.Period.Regular(1);
            var periodStatus = game.CurrentPeriodInfo?.Status ?? Basketball.Aggregators.Common.PeriodStatus.Pending;

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, 
                match =>
                    {
                        // The period is rebuilt as this namespace's Period type from its number
                        // and overtime flag. The status is converted by a plain enum cast, which
                        // maps by underlying numeric value, so both enums must keep matching
                        // values.
                        match.SetShootingDirection(new Period(period.Number, period.IsOvertime), (PeriodStatus)periodStatus, @event.Team1ShootingDirection, @event.Team2ShootingDirection);
                    });
        }

        private void OnBallPossessionChanged(BallPossessionChangedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetBallPossession(@event.BallPossession); });
        }

        private void OnPossessionArrowChanged(PossessionArrowChangedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetPossessionArrow(@event.PossessionArrow); });
        }

        private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEventDto @event) {
            // Bench locations for both teams are set from one event, directly on the match value,
            // without the OnInGameAction wrapper or the match lock.
            var match = GetOrCreateAggregatedValue(@event.FixtureId);

            match.UpdateTeamInfo(TeamIdDto.Team1, team => { team.BenchLocation = @event.Team1BenchLocation; });
            match.UpdateTeamInfo(TeamIdDto.Team2, team => { team.BenchLocation = @event.Team2BenchLocation; });
        }

        private void OnTeamInfoUpdated(TeamGeneralInfoUpdatedEventDto @event) {
            OnTeamInfoUpdated(_eventBackwardsResolver.ResolveTeamDetails(@event));
        }

        private void OnTeamInfoUpdated(DataContracts.Events.GameSetup.TeamGeneralInfoUpdatedEventDtoV2 @event) {
            // Only name, short name, international name and the two colours are copied; any other
            // team field is left unchanged by this event.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.UpdateTeamInfo(@event.TeamId, team => {
                    team.Name = @event.TeamInfo.Name;
                    team.ShortName = @event.TeamInfo.ShortName;
                    team.NameInternational = @event.TeamInfo.NameInternational;
                    team.PrimaryColorHexCode = @event.TeamInfo.PrimaryColor;
                    team.SecondaryColorHexCode = @event.TeamInfo.SecondaryColor;
                });
            });
        }

        private void OnPlayersUpdated(TeamPlayersUpdatedEventDto @event) {
            OnPlayersUpdated(_eventBackwardsResolver.ResolveTeamPlayers(@event));
        }

        private void OnPlayersUpdated(DataContracts.Events.GameSetup.TeamPlayersUpdatedEventDtoV2 @event) {
            // Replaces the players of the team named in the event; the other team is untouched.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetPlayers(@event.TeamId, @event.Players); });
        }

        private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event) {
            OnTeamMembersUpdated(_eventBackwardsResolver.ResolveTeamMembers(@event));
        }

        private void OnTeamMembersUpdated(DataContracts.Events.GameSetup.TeamMembersUpdatedEventDtoV2 @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetTeamMembers(@event.TeamId, @event.Members); });
        }

        /// <summary>
        /// Looks up the period being set up in the game-state aggregator. It throws
        /// InvalidOperationException if that aggregator does not know the period, so this read
        /// model depends on the game state having processed the same event first.
        /// </summary>
        private void OnPeriodSetup(PeriodSetupEventDto @event) {
            var gameValue = _gameStateAggregator.GetAggregatedValue(@event.FixtureId);
            var period = gameValue.GetPeriodInfo(@event.Period.ToAggregatorPeriod());

            if (period == null) {
                throw new InvalidOperationException("Setup period does not exist.");
            };

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.SetupPeriod(period, @event.UtcEventTime); });
            // The foul tracker's current period is switched only after the match has taken the
            // setup, and outside the match lock.
            _foulTracker.SetPeriod(period.Period);
        }

        private void OnPeriodFinished(PeriodFinishedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                // A regular finish passes null for game time, while the early-finish handler below
                // passes the event's game time; MatchValue uses that difference to tell the two
                // apart.
                match.FinishCurrentPeriod(@event.UtcEventTime, null);
            });
        }

        private void OnPeriodEarlyFinished(PeriodEarlyFinishedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.FinishCurrentPeriod(@event.UtcEventTime, @event.GameTime); });
        }

        private void OnPeriodEarlyFinishEdited(PeriodEarlyFinishEditedEventDto @event) {
            // Only the game time of the early-finished current period is edited.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.EditCurrentPeriod(@event.GameTime); });
        }

        private void OnPeriodStarted(PeriodStartedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.StartPeriod(@event.UtcEventTime);
            });
        }

        private void OnPeriodConfirmed(PeriodConfirmedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.ConfirmCurrentPeriod(@event.UtcEventTime); });
        }

        /// <summary>
        /// Undoes a period setup. Both the deleted period's info and the now-current period must
        /// exist in the game-state aggregator, otherwise InvalidOperationException is thrown before
        /// the match is touched.
        /// </summary>
        private void ApplyEvent(PeriodSetupDeletedEventDto @event) {
            var gameValue = _gameStateAggregator.GetAggregatedValue(@event.FixtureId);
            var deletedPeriodInfo = gameValue.GetDeletedPeriodInfo(@event.Period.ToAggregatorPeriod());
            
            if (deletedPeriodInfo == null) {
                throw new InvalidOperationException("Deleted period does not exist.");
            };

            if (gameValue.CurrentPeriodInfo == null) {
                throw new InvalidOperationException("Current period does not exist.");
            }

            // The match gets both the current period and the deleted one, so it can fall back from
            // the deleted setup to the period that is current now.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.DeleteCurrentPeriodSetup(gameValue.CurrentPeriodInfo, deletedPeriodInfo, @event.UtcEventTime); });
            // After the match update, the foul tracker is moved to the current period and given a
            // full recalculation from the match's fouls, since fouls are counted per period.
            _foulTracker.SetPeriod(gameValue.CurrentPeriodInfo.Period);
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        /// <summary>
        /// Requires a current period in the game-state aggregator and throws
        /// InvalidOperationException otherwise; unlike the setup deletion, no foul recalculation
        /// follows.
        /// </summary>
        private void ApplyEvent(PeriodStartDeletedEventDto @event) {
            var gameValue = _gameStateAggregator.GetAggregatedValue(@event.FixtureId);

            if (gameValue.CurrentPeriodInfo == null) {
                throw new InvalidOperationException("Current period does not exist.");
            }

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.DeleteCurrentPeriodStart (gameValue.CurrentPeriodInfo, @event.UtcEventTime); });
        }

        /// <summary>
        /// Same precondition as the start deletion: a current period must exist. The period end is
        /// then removed from that period in the match.
        /// </summary>
        private void ApplyEvent(PeriodFinishDeletedEventDto @event) {
            var gameValue = _gameStateAggregator.GetAggregatedValue(@event.FixtureId);
            if (gameValue.CurrentPeriodInfo == null) {
                throw new InvalidOperationException("Current period does not exist.");
            }

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.DeleteCurrentPeriodEnd(gameValue.CurrentPeriodInfo, @event.UtcEventTime); });
        }

        private void OnClockAdjusted(ClockAdjustedEventDto @event) {
            // The adjusted clock uses the state after the adjustment, while start and stop carry a
            // single clock state.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateClock(@event.ClockStateAfterAdjustment); });
        }

        private void OnClockStopped(ClockStoppedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateClock(@event.ClockState); });
        }

        private void OnClockStarted(ClockStartedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateClock(@event.ClockState); });
        }

        private void OnGameActionRemoved(GameActionRemovedEventDto @event) {
            // Any removed action triggers a foul recalculation, whether or not it was a foul. The
            // recalculation runs after the lock is released, so it sees the match without the
            // removed action.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.RemoveGameAction(@event.GameActionId); });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        private void OnGameActionConfirmed(GameActionConfirmedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.OnActionConfirmed(@event.GameActionId); });
        }

        private void OnActionOnHoldChanged(ActionOnHoldChangedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.OnActionOnHoldChanged(@event.GameActionId, @event.IsOnHold); });
        }

        private void ApplyEvent(AssistRegisteredEventDto @event) {
            // Assist, block, steal and foul-on events attach a secondary action to a primary one
            // through its id (shot, field goal, turnover or foul). The edited variants change only
            // the player.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AddAssist(@event.GameActionId, @event.ShotId, @event.PlayerId); });
        }

        private void ApplyEvent(AssistEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.EditAssist(@event.GameActionId, @event.PlayerId); });
        }

        private void ApplyEvent(BlockRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AddBlock(@event.GameActionId, @event.FieldGoalId, @event.PlayerId); });
        }

        private void ApplyEvent(BlockEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.EditBlock(@event.GameActionId, @event.PlayerId); });
        }

        /// <summary>
        /// Adds the foul first, then rebuilds the whole foul tracker model from the updated match
        /// and recalculates, outside the match lock.
        /// </summary>
        private void ApplyEvent(FoulRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.AddFoul(@event.GameActionId, @event.GameTime, @event.TeamId, @event.FoulType, @event.Location,
                              @event.CompensatingFoulId, @event.SourceFoulId);
            });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        private void ApplyEvent(FoulAllocatedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AllocateFoul(@event.GameActionId, @event.PlayerId); });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        /// <summary>
        /// Three steps run in this order: assign the type, recalculate fouls, then ask the match
        /// whether the last foul before bonus is reached. The check runs after recalculation so it
        /// can rely on up-to-date totals, and it runs in a second locked step with the same
        /// correlation id.
        /// </summary>
        private void ApplyEvent(FoulTypeAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match
                => {
                match.AssignFoulType(@event.GameActionId, @event.FoulType);
            });

            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
            
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.NotifyIfLastFoulBeforeBonus(@event.GameActionId); });
        }

        /// <summary>
        /// Links a turnover to an offensive foul; no foul recalculation is run for it.
        /// </summary>
        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.RegisterOffensiveFoulTurnover(@event.GameActionId, @event.FoulId); });
        }

        /// <summary>
        /// Here the foul recalculation is called inside the handler, so it runs while the match
        /// lock is held. ConstructFoulTrackerModel reads the same match value, which this thread
        /// already owns.
        /// </summary>
        private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AwardFoulWithFreeThrows(@event.GameActionId,
                                                             GetAwardedFreeThrows(@event.FreeThrowCount,
                                                                                  @event.MissedAttemptThreshold),
                                                             @event.RaisedByFreeThrowEdit);
                               _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
                           });
        }

        /// <summary>
        /// Maps a free-throw count to AwardedFreeThrows. Examples: null gives null (nothing awarded
        /// yet); 0, 1 and 3 map directly; 2 gives OneAndOne when missedAttemptThreshold is 1 and
        /// Two for any other threshold; 4 or more, or a negative count, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static AwardedFreeThrows? GetAwardedFreeThrows(int? freeThrowCount, int missedAttemptThreshold) {
            if (!freeThrowCount.HasValue) {
                return null;
            }

            switch (freeThrowCount) {
                case 0:
                    return AwardedFreeThrows.None;

                case 1:
                    return AwardedFreeThrows.One;

                case 2:
                    // Two attempts with a threshold of 1 are recorded as one-and-one; any other
                    // threshold value, including 0, means two independent attempts.
                    return missedAttemptThreshold == 1 ? AwardedFreeThrows.OneAndOne : AwardedFreeThrows.Two;

                case 3:
                    return AwardedFreeThrows.Three;

                default:
                    throw new ArgumentOutOfRangeException(nameof(freeThrowCount),
                        $"Unsupported number of free throws encountered: {freeThrowCount}.");
            }
        }

        /// <summary>
        /// As with the free-throw award, the recalculation happens inside the locked handler, right
        /// after the compensation flag changes.
        /// </summary>
        private void ApplyEvent(FoulIsCompensatedSetEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => {
                    match.SetFoulIsCompensated(@event.GameActionId, @event.IsCompensated);
                    _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
                });
        }

        /// <summary>
        /// Inserting at a position can change earlier and later foul counts, so a full
        /// recalculation follows. The last-foul-before-bonus check is then run for the inserted
        /// foul's team.
        /// </summary>
        private void ApplyEvent(FoulInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.InsertFoul(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId,
                                 @event.PersonId, @event.PersonRole, @event.FoulType, @event.IsCompensated,
                                 GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold), @event.SourceFoulId);
            });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.NotifyIfLastFoulBeforeBonus(@event.TeamId); });
        }

        private void ApplyEvent(FoulEditedEventDto @event) {
            // The foul's team is captured before the edit, because after EditFoul the container
            // may already hold the new team. The lookup is done without the match lock.
            var foulContainer = GetOrCreateAggregatedValue(@event.FixtureId).GetFoul(@event.GameActionId);
            var foulContainerTeamId = foulContainer?.Foul?.TeamId;

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId, match => {
                match.EditFoul(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PersonId,
                               @event.PersonRole, @event.FoulType, @event.IsCompensated,
                               GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold));
            });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));

            // The bonus check runs only when the foul moved to another team, and only for the new
            // team. Example: a foul changed from Team1 to Team2 checks Team2; a foul that stays
            // with Team1, or whose previous team could not be found, gets no check here.
            if (foulContainerTeamId.HasValue && foulContainerTeamId != @event.TeamId) {
                OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                    match => { match.NotifyIfLastFoulBeforeBonus(@event.TeamId); });
            }
        }

        private void ApplyEvent(FoulOnRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AddFoulOn(@event.GameActionId, @event.FoulId, @event.PlayerId); });
        }

        private void ApplyEvent(FoulOnEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.EditFoulOn(@event.GameActionId, @event.PlayerId); });
        }

        /// <summary>
        /// A double foul is added against the first foul's id, then fouls are recalculated because
        /// both teams' counts may change.
        /// </summary>
        private void ApplyEvent(FoulDoubleRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                            match => { match.AddFoulDouble(@event.GameActionId, @event.FirstFoulId, @event.PersonId); });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        /// <summary>
        /// Allocation to a person with a role (as opposed to a player) also changes who is charged,
        /// so a full foul recalculation follows.
        /// </summary>
        private void ApplyEvent(FoulAllocatedToPersonEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AllocateFoulToPerson(@event.GameActionId, @event.PersonId, @event.Role); });
            _foulTracker.RecalculateFouls(@event.FixtureId, ConstructFoulTrackerModel(@event.FixtureId));
        }

        /// <summary>
        /// The fighting foul handlers up to TeamMemberFoulRemoved change only the match value and
        /// run no foul tracker recalculation.
        /// </summary>
        private void ApplyEvent(FightingFoulRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.RegisterFightingFoul(@event.GameActionId, @event.GameTime); });
        }

        private void ApplyEvent(FightingFoulInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertFightingFoul(@event.GameActionId, @event.Position, @event.GameTime);
                           });
        }

        private void ApplyEvent(FightParticipantAddedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => {
                    match.AddFightParticipant(@event.GameActionId, @event.TeamId, @event.PersonId, @event.Role, @event.FoulId);
                });
        }

        private void ApplyEvent(FightParticipantRemovedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.RemoveFightParticipant(@event.GameActionId, @event.TeamId, @event.PersonId); });
        }

        private void ApplyEvent(FightingTypeSetEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => {
                    match.SetFightingType(@event.GameActionId, @event.TeamId, @event.PersonId, @event.FightingType);
                });
        }

        private void ApplyEvent(FightingFreeThrowsAwardedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // Fighting free throws are stored as separate totals per team on
                               // the fighting foul action.
                               match.SetTotalFightingFreeThrowsCount(@event.GameActionId, @event.Team1Count,
                                                                     @event.Team2Count);
                           });
        }

        private void ApplyEvent(FoulAwardedToTeamMemberEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AwardFoulToTeamMember(@event.GameActionId, @event.TeamId, @event.FoulId,
                                                           @event.MemberId);
                           });
        }

        private void ApplyEvent(TeamMemberFoulRemovedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.RemoveFoulFromTeamMember(@event.GameActionId, @event.TeamId, @event.FoulId,
                                                              @event.MemberId);
                           });
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // Free throws carry their place in a sequence, for example attempt
                               // 2 of 3 as ShotSequenceNo 2 with SequenceLength 3, plus a set id
                               // that groups the attempts of one award.
                               match.AddFreeThrow(@event.GameActionId, @event.FoulId, @event.GameTime,
                                                  @event.ShotSequenceNo, @event.SequenceLength, @event.TeamId,
                                                  @event.PlayerId, @event.Succeeded, @event.IsFastBreak,
                                                  @event.SetId);
                           });
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // PlayerId is read through Nullable.Value, so an inserted free
                               // throw without a player throws InvalidOperationException before
                               // the match changes.
                               match.InsertFreeThrow(@event.Position, @event.GameActionId, @event.GameTime,
                                                     @event.FoulId, @event.ShotSequenceNo, @event.SequenceLength,
                                                     @event.TeamId, @event.PlayerId.Value, @event.Succeeded,
                                                     @event.IsFastBreak, @event.SetId);
                           });
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // Edits take the sequence length but not the sequence number, so an
                               // attempt keeps its place in the set when edited.
                               match.EditFreeThrow(@event.GameActionId, @event.GameTime, @event.FoulId,
                                                   @event.SequenceLength, @event.TeamId, @event.PlayerId,
                                                   @event.Succeeded, @event.IsFastBreak);
                           });
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.UpdateFreeThrowResult(@event.GameActionId, @event.Succeeded);
                           });
        }

        /// <summary>
        /// Stores the two players chosen for the next jump ball; no game action id is involved.
        /// </summary>
        private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdatePlayersSelectedForJumpBall(@event.Team1PlayerId, @event.Team2PlayerId); });
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AddJumpBall(@event.GameActionId, @event.GameTime); });
        }

        private void ApplyEvent(JumpBallRecoveredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // Recovery records both the won and lost action ids and the winning
                               // team for the jump ball action.
                               match.RecoverJumpBall(@event.GameActionId, @event.GameTime, @event.JumpBallWonId,
                                                     @event.JumpBallLostId, @event.WinnerTeamId);
                           });
        }

        private void ApplyEvent(JumpBallEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditJumpBall(@event.GameActionId, @event.Team1PlayerId, @event.Team2PlayerId,
                                                  @event.WinnerTeamId);
                           });
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AddJumpBallSituation(@event.GameActionId, @event.GameTime, @event.Reason, @event.PlayerRequest); });
        }

        private void ApplyEvent(JumpBallSituationInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.InsertJumpBallSituation(@event.Position, @event.GameActionId, @event.GameTime, @event.Reason); });
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.EditJumpBallSituation(@event.GameActionId, @event.GameTime, @event.Reason); });
        }

        /// <summary>
        /// Rebounds that the system added itself are ignored here, so only rebounds from the event
        /// stream that did not come from the system reach the match value.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event) {
            if (@event.IsAddedBySystem) {
                return;
            }

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AddRebound(@event.GameActionId, @event.GameTime, @event.ShotId, @event.TeamId,
                                                @event.PlayerId,
                                                @event.IsDeadBall);
                           });
        }

        private void ApplyEvent(ReboundEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditRebound(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId,
                                                 @event.IsDeadBall);
                           });
        }

        /// <summary>
        /// Single-team substitution groups and two-team substitution events go to different
        /// MatchValue methods. The two-team variants also carry each team's resulting players on
        /// court.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AddSubstitution(@event.GameTime, @event.TeamId, @event.SubstitutionGroupId,
                                                     @event.PlayerSubstitutions);
                           });
        }

        private void ApplyEvent(SubstitutionsRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AddSubstitutions(@event.GameTime, @event.SubstitutionGroupId,
                                                      @event.Team1PlayerSubstitutions,
                                                      @event.Team1PlayersOnCourt,
                                                      @event.Team2PlayerSubstitutions,
                                                      @event.Team2PlayersOnCourt);
                           });
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertSubstitution(@event.Position, @event.GameTime, @event.TeamId,
                                                        @event.SubstitutionGroupId,
                                                        @event.PlayerSubstitutions);
                           });
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               // A group edit is given as separate modified, added and deleted
                               // substitution lists rather than a replacement list.
                               match.EditSubstitutionGroup(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId,
                                                           @event.ModifiedSubstitutions, @event.AddedSubstitutions,
                                                           @event.DeletedSubstitutionIds);
                           });
        }

        private void ApplyEvent(SubstitutionsEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditSubstitutions(@event.SubstitutionGroupId, @event.GameTime,
                                                       @event.Team1AddedSubstitutions, @event.Team2AddedSubstitutions,
                                                       @event.Team1DeletedSubstitutionIds,
                                                       @event.Team2DeletedSubstitutionIds, @event.Team1PlayersOnCourt,
                                                       @event.Team2PlayersOnCourt);
                           });
        }

        private void ApplyEvent(SubstitutionsInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertSubstitutions(@event.Position, @event.GameTime, @event.SubstitutionGroupId,
                                                         @event.Team1PlayerSubstitutions,
                                                         @event.Team2PlayerSubstitutions,
                                                         @event.Team1PlayersOnCourt, @event.Team2PlayersOnCourt);
                           });
        }

        /// <summary>
        /// Participation events either create a participation action or add and remove single
        /// players on it; edit and insert replace both teams' player lists at once.
        /// </summary>
        private void ApplyEvent(ParticipationRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AddParticipation(@event.GameActionId, @event.GameTime); });
        }

        private void ApplyEvent(ParticipationPlayerAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.AddPlayerParticipation(@event.GameActionId, @event.PlayerId, @event.TeamId); });
        }

        private void ApplyEvent(ParticipationPlayerUnassignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.RemovePlayerParticipation(@event.GameActionId, @event.PlayerId, @event.TeamId); });
        }

        private void ApplyEvent(ParticipationEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.EditParticipation(@event.GameActionId, @event.GameTime, @event.Team1Players, @event.Team2Players); });
        }

        private void ApplyEvent(ParticipationInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.InsertParticipation(@event.GameActionId, @event.Position, @event.GameTime, @event.Team1Players, @event.Team2Players); });
        }

        private void ApplyEvent(PlayersOnCourtChangedEventDto @event) {
            // Replaces the on-court player ids for one team.
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => { match.ChangePlayersOnCourt(@event.TeamId, @event.PlayerOnCourtIds); });
        }

        /// <summary>
        /// A field goal is registered without a player; the player, team and shot type arrive as
        /// separate follow-up events, each handled below.
        /// </summary>
        private void ApplyEvent(FieldGoalRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                match => {
                    match.AddFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId,
                                       @event.Succeeded);
                });
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AllocateFieldGoalToPlayer(@event.GameActionId, @event.PlayerId); });
        }

        private void ApplyEvent(FieldGoalTeamUpdatedEventDto updatedEvent) {
            OnInGameAction(updatedEvent.GetCorrelationId(), updatedEvent.FixtureId,
                           match => { match.UpdateFieldGoalTeam(updatedEvent.GameActionId, updatedEvent.TeamId); });
        }

        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AssignFieldGoalShotType(@event.GameActionId, @event.ShotType, @event.IsFastBreak); });
        }

        private void ApplyEvent(FieldGoalEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditFieldGoal(@event.GameActionId, @event.GameTime, @event.Location,
                                                   @event.TeamId,
                                                   @event.PlayerId, @event.Succeeded, @event.ShotType, @event.IsFastBreak);
                           });
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertFieldGoal(@event.Position, @event.GameActionId, @event.GameTime,
                                                     @event.Location, @event.TeamId, @event.PlayerId,
                                                     @event.Succeeded, @event.ShotType, @event.IsFastBreak);
                           });
        }

        /// <summary>
        /// Each timeout handler makes two locked passes with the same correlation id: one to apply
        /// the timeout, then one to check whether the team has reached its last timeout, so the
        /// check sees the applied change.
        /// </summary>
        private void ApplyEvent(TimeoutRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AddTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType,
                                                @event.TeamId);
                           });

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.NotifyIfLastTimeout(@event.TeamId); });
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertTimeout(@event.Position, @event.GameActionId, @event.GameTime,
                                                   @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview);
                           });

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.NotifyIfLastTimeout(@event.TeamId); });
        }

        /// <summary>
        /// Edits also check only the team given in the event, so the check covers the timeout's new
        /// team.
        /// </summary>
        private void ApplyEvent(TimeoutEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType,
                                                 @event.TeamId, @event.IsBloodRule, @event.IsCallReview);
                           });

            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.NotifyIfLastTimeout(@event.TeamId); });
        }

        /// <summary>
        /// As with field goals, the player and turnover type of a registered turnover come in later
        /// allocation and type events.
        /// </summary>
        private void ApplyEvent(TurnoverRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.AddTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId);
                           });
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AllocateTurnover(@event.GameActionId, @event.PlayerId); });
        }

        private void ApplyEvent(TurnoverTypeAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AssignTurnoverType(@event.GameActionId, @event.TurnoverType); });
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.InsertTurnover(@event.Position, @event.GameActionId, @event.GameTime,
                                                    @event.Location,
                                                    @event.TeamId, @event.PlayerId, @event.TurnoverType);
                           });
        }

        private void ApplyEvent(TurnoverEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.EditTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId,
                                                  @event.PlayerId, @event.TurnoverType);
                           });
        }

        private void ApplyEvent(StealRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AddSteal(@event.GameActionId, @event.TurnoverId, @event.PlayerId); });
        }

        private void ApplyEvent(StealEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.EditSteal(@event.GameActionId, @event.PlayerId); });
        }

        /// <summary>
        /// Head coach challenge events set up, classify, resolve, insert, edit or retime a
        /// challenge action; none of them touches foul tracking.
        /// </summary>
        private void ApplyEvent(HeadCoachChallengeRegisteredEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.AddHeadCoachChallenge(@event.GameActionId, @event.GameTime, @event.TeamId); });
        }

        private void ApplyEvent(HeadCoachChallengeTypeAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateHeadCoachChallengeType(@event.GameActionId, @event.SubType); });
        }

        private void ApplyEvent(HeadCoachChallengeOutcomeAssignedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.UpdateHeadCoachChallengeOutcome(@event.GameActionId, @event.Outcome); });
        }

        private void ApplyEvent(HeadCoachChallengeInsertedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.InsertHeadCoachChallenge(@event.Position, @event.GameActionId, @event.GameTime, @event.TeamId, @event.Outcome, @event.SubType); });
        }

        private void ApplyEvent(HeadCoachChallengeEditedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.EditHeadCoachChallenge(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Outcome, @event.SubType); });
        }

        private void ApplyEvent(HeadCoachChallengePeriodTimeSetEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.SetHeadCoachChallengePeriodTime(@event.GameActionId, @event.GameTime); });
        }

        /// <summary>
        /// Changes only the in-game time of one action; where the action ends up in the list is
        /// left to MatchValue.
        /// </summary>
        private void OnGameActionOccurrenceMomentModified(GameActionTimeModifiedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => {
                               match.ModifyGameActionInGameTime(@event.GameActionId,
                                                                @event.GameClockTime);
                           });
        }

        /// <summary>
        /// Applies a batch of flag changes from one event in a single locked step.
        /// </summary>
        private void OnEventsFlagsModified(DataContracts.Events.Flagging.GameActionsFlagsModifiedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { match.ModifyGameActionsFlags(@event.GameActionsWithFlagsUpdated); });
        }

        private void OnGameActionFieldLocationModified(GameActionFieldLocationModifiedEventDto @event) {
            OnInGameAction(@event.GetCorrelationId(), @event.FixtureId,
                           match => { 
                               match.ModifyGameActionFieldLocation(@event.GameActionId, @event.Location); });
        }

        /// <summary>
        /// Single entry point for changes made by events. While the match lock is held it attaches
        /// an events proxy with the given correlation id, runs the change, clears a stale and-one
        /// situation if the match asks for it, and removes the proxy before releasing the lock.
        /// </summary>
        private void OnInGameAction(Guid correlationId, string matchId, Action<MatchValue> actionHandler) {
            var match = GetOrCreateAggregatedValue(matchId);

            lock (match) {
                // The rebootstrapping flag is captured when the proxy is created, so every
                // notification from this change is either forwarded or dropped as a whole.
                match.Events = new EventsProxy(correlationId, matchId, match.IsRebootstrapping, this);

                actionHandler(match);

                // The and-one check runs after every change, so any event, not only shots and
                // fouls, can end an and-one situation.
                if (match.ShouldCleanAndOneSituation()) {
                    match.CleanAndOneSituation();
                }

                // Events is non-null only while a change is being applied under this lock.
                match.Events = null;
            }
        }

        /// <summary>
        /// Called by the base class the first time a fixture id is seen. Every match value shares
        /// this aggregator's ruleset, suggestion, flagging, foul tracking and challenge services.
        /// </summary>
        protected override MatchValue CreateAggregatedValue(string fixtureId) {
            return new MatchValue(_gameRulesetProvider, _freeThrowSuggestionCalculator, _actionsFlagger, 
                                  _foulTracker, _headCoachChallengeCountingService) {
                                      FixtureId = fixtureId
                                  };
        }

        /// <summary>
        /// After a rebootstrap the read-only setup information is laid over the rebuilt state,
        /// since the rebuilt events do not supply it.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, MatchValue aggregatedValue) {
            ApplyReadOnlyDataFromLocalStorage(aggregatedValue);
        }

        private void ApplyReadOnlyDataFromLocalStorage(MatchValue altavelMatch) {
            // No local setup for the fixture means nothing is applied and the match keeps its
            // current information.
            var setup = _setupDataProvider.Get(altavelMatch.FixtureId);
            if (setup == null) {
                return;
            }

            altavelMatch.ApplyReadOnlyMatchInformation(setup.MatchInformation);
        }

        private void RaiseMatchScheduledDateChanged(Guid correlationId, string fixtureId,
                                                    DateTime scheduledDate) {
            ScheduledDateChanged?.Invoke(this,
                new MatchSheduledDateChangedEventArgs(correlationId, fixtureId, scheduledDate));
        }

        private void RaiseSpectatorsCountChanged(Guid correlationId, string fixtureId,
                                                    int spectatorsCount) {
            SpectatorsCountChanged?.Invoke(this,
                new MatchSpectatorsCountChangedEventArgs(correlationId, fixtureId, spectatorsCount));
        }

        private void RaiseScoreStatusChanged(Guid correlationId, string fixtureId, ScoreStatusDto status) {
            ScoreStatusChanged?.Invoke(this,
                new ScoreStatusChangedEventArgs(correlationId, fixtureId, status));
        }

        private void RaiseActionAdded(Guid correlationId, string fixtureId, ActionContainerViewModel action) {
            GameActionAdded?.Invoke(this, new ActionContainerAddedEventArgs(correlationId, fixtureId, action));
        }

        private void RaiseActionUpdated(Guid correlationId, string fixtureId, ActionContainerViewModel action) {
            GameActionUpdated?.Invoke(this, new ActionContainerUpdatedEventArgs(correlationId, fixtureId, action));
        }

        private void RaiseActionsUpdated(Guid correlationId, string fixtureId, ActionContainerViewModel[] actions) {
            GameActionsUpdated?.Invoke(this, new ActionContainersUpdatedEventArgs(correlationId, fixtureId, actions));
        }

        private void RaiseActionRemoved(Guid correlationId, string fixtureId, ActionContainerViewModel action) {
            GameActionRemoved?.Invoke(this, new ActionContainerRemovedEventArgs(correlationId, fixtureId, action));
        }

        private void RaiseActionInserted(Guid correlationId, string fixtureId, ActionContainerViewModel action,
                                         RelativePosition position) {
            GameActionInserted?.Invoke(this,
                new ActionContainerInsertedEventArgs(correlationId, fixtureId, action, position));
        }

        private void RaiseScoreBoardsChanged(Guid correlationId, string fixtureId, TeamScoreboardViewModel team1Scoreboard,
                                             TeamScoreboardViewModel team2Scoreboard) {
            ScoreBoardsUpdated?.Invoke(this,
                new ScoreBoardsUpdatedEventArgs(correlationId, fixtureId, team1Scoreboard, team2Scoreboard));
        }

        private void RaiseClockChanged(Guid correlationId, string fixtureId, GameTimeViewModel gameTime) {
            GameClockUpdated?.Invoke(this,
                new GameClockUpdatedEventArgs(correlationId, fixtureId, gameTime));
        }

        private void RaisePlayersUpdated(Guid correlationId, string fixtureId, TeamIdDto team,
                                         PlayerViewModel[] players) {
            PlayersUpdated?.Invoke(this,
                new PlayersUpdatedEventArgs(correlationId, fixtureId, team, players));
        }

        private void RaiseTeamMembersUpdated(Guid correlationId, string fixtureId, TeamIdDto team,
                                             TeamMemberViewModel[] teamMembers) {
            TeamMembersUpdated?.Invoke(this,
                new TeamMembersUpdatedEventArgs(correlationId, fixtureId, team, teamMembers));
        }

        private void RaiseMatchStateChanged(Guid correlationId, string fixtureId, GameState state) {
            MatchStateChanged?.Invoke(this, new MatchStateChangedEventArgs(correlationId, fixtureId, state));
        }

        private void RaiseShotMarkersForCurrentPeriodUpdated(Guid correlationId, string fixtureId,
                                                             ShotMarkerViewModel[] markers) {
            ShotMarkersForCurrentPeriodUpdated?.Invoke(this,
                new CurentPeriodShotMarkersUpdatedEventArgs(correlationId, fixtureId, markers));
        }

        private void RaiseAndOneSituationChanged(Guid correlationId, string fixtureId,
                                                 AndOneSituationModel model) {
            AndOneSituationChanged?.Invoke(this,
                new AndOneSituationChangedEventArgs(correlationId, fixtureId, model));
        }

        private void RaiseGameMessageChanged(Guid correlationId, string fixtureId,
                                             GameMessageViewModel message) {
            GameMessageChanged?.Invoke(this,
                new GameMessageChangedEventArgs(correlationId, fixtureId, message));
        }

        private void RaiseContainersShouldBeMoved(Guid correlationId, string fixtureId, ContainerReorderInfoModel model) {
            ContainersReorderRequest?.Invoke(this, new ContainersReorderRequestEventArgs(correlationId, fixtureId, model));
        }

        private void RaiseMatchConfigurationsUpdated(Guid correlationId, string fixtureId, MatchConfigurationModel config) {
            MatchConfigurationsUpdated?.Invoke(this, new MatchConfigurationUpdatedArgs(correlationId, fixtureId, config));
        }

        private void RaisePlayerEjected(Guid correlationId, string fixtureId, TeamIdDto team, PlayerViewModel player, EjectionType type)
        {
            PlayerEjected?.Invoke(this, new PlayerEjectedEventArgs(correlationId, fixtureId, team, player, type));
        }

        private void RaiseTeamMemberDisqualified(Guid correlationId, string fixtureId, TeamMemberViewModel teamMember)
        {
            TeamMemberDisqualified?.Invoke(this, new TeamMemberDisqualifiedEventArgs(correlationId, fixtureId, teamMember));
        }

        private void RaiseCommentsUpdated(Guid correlationId, string fixtureId, string[] comments)
        {
            CommentsUpdated?.Invoke(this, new CommentsUpdatedArgs(correlationId, fixtureId, comments));
        }

        private void RaiseLastFoulBeforeBonusReached(Guid correlationId, string fixtureId, TeamIdDto team)
        {
            LastFoulBeforeBonusReached?.Invoke(this, new LastFoulBeforeBonusReachedArgs(correlationId, fixtureId, team));
        }

        private void RaiseLastTimeOutReached(Guid correlationId, string fixtureId, TeamIdDto team,
            TimeOutSubtype timeoutType) {
            LastTimeoutReached?.Invoke(this, new LastTimeoutReachedArgs(correlationId, fixtureId, team, timeoutType));
        }

        private void RaiseFinalTwoMinutesAdjustment(Guid correlationId, string fixtureId) {
            FinalTwoMinutesAdjustment?.Invoke(this, new FinalTwoMinutesAdjustmentArgs(correlationId, fixtureId));
        }

        private void RaisePeriodShootingDirectionsUpdated(Guid correlationId, string fixtureId, PeriodShootingDirections[] directions) {
            PeriodShootingDirectionsUpdated?.Invoke(this, new PeriodShootingDirectionsUpdatedArgs(correlationId, fixtureId, directions));
        }

        private void RaiseFoulEdited(Guid correlationId, string fixtureId, int foulId, int containerId) {
            // Free-throw suggestions are computed at raise time. This is called from the proxy
            // while OnInGameAction holds the match lock, and the nested lock in
            // GetFreeThrowSuggestions is re-entrant for that same thread.
            FoulEdited?.Invoke(this, new FoulEditedEventArgs(correlationId, fixtureId, foulId, containerId, GetFreeThrowSuggestions(fixtureId, foulId)));
        }

        /// <summary>
        /// Builds the complete foul list the tracker recalculates from, taking all fouls in the
        /// match order. Each container contributes its foul and, when present, its linked foul.
        /// Example: two containers, one of which has a linked foul, produce three entries.
        /// </summary>
        private Foul[] ConstructFoulTrackerModel(string fixtureId) {
            var match = GetOrCreateAggregatedValue(fixtureId);
            var result = new List<Foul>();
            foreach (FoulContainerViewModel fouls in match.GetAllFouls()) {
                result.Add(ConstructFoul(match.FixtureId, fouls.Foul, fouls.GameTime));
                if (fouls.LinkedFoul != null) {
                    // The linked foul shares the container's game time, so it is counted in the
                    // same period as its primary foul.
                    result.Add(ConstructFoul(match.FixtureId, fouls.LinkedFoul, fouls.GameTime));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Maps a foul view model to the tracker's Foul type. The period comes from the given game
        /// time, not from the foul.
        /// </summary>
        internal static Basketball.Aggregators.Common.FoulTracking.Foul ConstructFoul(string fixtureId, FoulViewModel foul, InGameTimeViewModel gameTime) {
            return new Basketball.Aggregators.Common.FoulTracking.Foul {
                FixtureId = fixtureId,
                Id = foul.Id,
                TeamId = foul.TeamId,
                PersonReference = foul.Person.ToAggregatorPersonReference(),
                Period = new PeriodInfoDto { Number = gameTime.Period.Number, IsOvertime = gameTime.Period.IsOvertime },
                Type = foul.Subtype.ToEventActionSubtype(),
                FreeThrowsAwarded = foul.AwardedFreeThrowsCount.ToInteger(),
                IsCompensation = foul.Container is FoulContainerViewModel container ? container.Foul.IsCompensated : false
            };
        }

        /// <summary>
        /// Implements IMatchValueEvents for one change. It binds MatchValue's notifications to this
        /// aggregator's events along with the correlation id, match id and rebootstrapping flag
        /// captured when it was created. Each method forwards only when that flag is false.
        /// </summary>
        private class EventsProxy : IMatchValueEvents {
            private readonly Guid _correlationId;
            private readonly string _matchId;
            /// <summary>
            /// Fixed at construction. A proxy made before a rebootstrap started keeps forwarding,
            /// and one made during a rebootstrap keeps dropping until it is replaced.
            /// </summary>
            private readonly bool _isRebootstrapping;
            private readonly MatchReadModelAggregator _aggregator;

            public EventsProxy(Guid correlationId, string matchId, bool isRebootstrapping,
                               MatchReadModelAggregator aggregator) {
                _correlationId = correlationId;
                _matchId = matchId;
                _isRebootstrapping = isRebootstrapping;
                _aggregator = aggregator;
            }

            void IMatchValueEvents.RaiseActionAdded(ActionContainerViewModel action) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseActionAdded(_correlationId, _matchId, action);
                }
            }

            void IMatchValueEvents.RaiseActionInserted(ActionContainerViewModel action, RelativePosition position) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseActionInserted(_correlationId, _matchId, action, position);
                }
            }

            void IMatchValueEvents.RaiseActionUpdated(ActionContainerViewModel action) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseActionUpdated(_correlationId, _matchId, action);
                }
            }

            void IMatchValueEvents.RaiseActionsUpdated(ActionContainerViewModel[] actions) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseActionsUpdated(_correlationId, _matchId, actions);
                }
            }

            void IMatchValueEvents.RaiseActionRemoved(ActionContainerViewModel action) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseActionRemoved(_correlationId, _matchId, action);
                }
            }

            void IMatchValueEvents.RaiseScoreBoardsChanged(TeamScoreboardViewModel team1ScoreboardViewModel, TeamScoreboardViewModel team2ScoreboardViewModel) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseScoreBoardsChanged(_correlationId, _matchId, team1ScoreboardViewModel,
                        team2ScoreboardViewModel);
                }
            }

            void IMatchValueEvents.RaiseClockChanged(GameTimeViewModel clockValue) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseClockChanged(_correlationId, _matchId, clockValue);
                }
            }

            void IMatchValueEvents.RaisePlayersUpdated(TeamIdDto team, PlayerViewModel[] players) {
                if (!_isRebootstrapping) {
                    _aggregator.RaisePlayersUpdated(_correlationId, _matchId, team, players);
                }
            }

            /// <summary>
            /// Implemented as a public member rather than explicitly, but it follows the same rule:
            /// dropped while rebootstrapping, otherwise forwarded with the captured ids.
            /// </summary>
            public void RaiseTeamMembersUpdated(TeamIdDto team, TeamMemberViewModel[] teamMembers) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseTeamMembersUpdated(_correlationId, _matchId, team, teamMembers);
                }
            }

            void IMatchValueEvents.RaiseMatchStateChanged(GameState state) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseMatchStateChanged(_correlationId, _matchId, state);
                }
            }

            void IMatchValueEvents.RaiseShotMarkersForCurrentPeriodUpdated(ShotMarkerViewModel[] markers) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseShotMarkersForCurrentPeriodUpdated(_correlationId, _matchId, markers);
                }
            }

            void IMatchValueEvents.RaiseAndOneModelUpdated(AndOneSituationModel model) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseAndOneSituationChanged(_correlationId, _matchId, model);
                }
            }

            /// <summary>
            /// Public like RaiseTeamMembersUpdated, and it forwards to the GameMessageChanged event
            /// under the same rebootstrapping rule.
            /// </summary>
            public void RiseMatchMessageChanged(GameMessageViewModel message) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseGameMessageChanged(_correlationId, _matchId, message);
                }
            }

            void IMatchValueEvents.RaiseScoreStatusChanged(ScoreStatusDto status) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseScoreStatusChanged(_correlationId, _matchId, status);
                }
            }

            void IMatchValueEvents.RaiseMatchScheduledDateChanged(DateTime scheduledDate) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseMatchScheduledDateChanged(_correlationId, _matchId, scheduledDate);
                }
            }

            void IMatchValueEvents.RaiseMatchSpectatorsCountChanged(int spectatorsCount) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseSpectatorsCountChanged(_correlationId, _matchId, spectatorsCount);
                }
            }

            void IMatchValueEvents.RaiseContainersShouldBeMoved(ContainerReorderInfoModel model) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseContainersShouldBeMoved(_correlationId, _matchId, model);
                }
            }

            void IMatchValueEvents.RaiseMatchConfigurationUpdated(MatchConfigurationModel config) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseMatchConfigurationsUpdated(_correlationId, _matchId, config);
                }
            }

            void IMatchValueEvents.RaisePlayerEjected(TeamIdDto team, PlayerViewModel player, EjectionType type)
            {
                if (!_isRebootstrapping)
                {
                    _aggregator.RaisePlayerEjected(_correlationId, _matchId, team, player, type);
                }
            }

            void IMatchValueEvents.RaiseTeamMemberDisqualified(TeamMemberViewModel teamMember)
            {
                if (!_isRebootstrapping)
                {
                    _aggregator.RaiseTeamMemberDisqualified(_correlationId, _matchId, teamMember);
                }
            }

            void IMatchValueEvents.RaiseCommentsUpdated(string[] comments) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseCommentsUpdated(_correlationId, _matchId, comments);
                }
            }

            void IMatchValueEvents.RaiseLastFoulBeforeBonusReached(TeamIdDto team) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseLastFoulBeforeBonusReached(_correlationId, _matchId, team);
                }
            }

            void IMatchValueEvents.RaiseLastTimeOutReached(TeamIdDto team, TimeOutSubtype timeoutType) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseLastTimeOutReached(_correlationId, _matchId, team, timeoutType);
                }
            }

            void IMatchValueEvents.RaiseFinalTwoMinutesAdjustment() {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseFinalTwoMinutesAdjustment(_correlationId, _matchId);
                }
            }

            void IMatchValueEvents.RaisePeriodShootingDirectionsUpdated(PeriodShootingDirections[] directions) {
                if (!_isRebootstrapping) {
                    _aggregator.RaisePeriodShootingDirectionsUpdated(_correlationId, _matchId, directions);
                }
            }

            /// <summary>
            /// Reaches RaiseFoulEdited, which also computes free-throw suggestions, so while
            /// rebootstrapping no suggestions are computed for edited fouls.
            /// </summary>
            void IMatchValueEvents.RaiseFoulEdited(int foulId, int containerId) {
                if (!_isRebootstrapping) {
                    _aggregator.RaiseFoulEdited(_correlationId, _matchId, foulId, containerId);
                }
            }
        }
    }
}
