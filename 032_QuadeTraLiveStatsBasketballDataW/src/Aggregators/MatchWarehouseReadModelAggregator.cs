/*
 * Builds a per-fixture MatchValue read model from basketball match events and, when live-stream
 * publishing is enabled for that fixture, sends the messages each change produces to a warehouse
 * live-stream client. The constructor subscribes to publish start and stop notifications and
 * registers one handler per event type on the base dispatcher. Almost every handler goes through
 * one of two OnGameAction overloads, which lock the fixture's MatchValue and run the change; the
 * overload that returns messages then publishes them. One client field is shared by all fixtures,
 * and asking for a different fixture disposes the current client first. Acknowledged message ids
 * are stored in the publish status repository, resend requests replay history from MatchValue, and
 * SubmitPostGameEdits blocks while it sends unconfirmed messages and waits for acknowledgement.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PostGameEdits;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventBasketball = QuadeTra.LiveStats.Basketball.DataContracts.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

#nullable disable
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators
{
  /// <summary>
  /// Also serves as the ILiveStreamController for callers outside the event stream. They can
  /// connect, disconnect, query connection state and progress, change the port and submit post-game
  /// edits. Connection state changes come back to them through LiveStreamStatusChanged, and sent
  /// and acknowledged ids through LiveStreamProgressChanged.
  /// </summary>
  public sealed class MatchWarehouseReadModelAggregator : 
    ReadModelAggregatorBase<MatchValue>,
    ILiveStreamController,
    IDisposable
  {
    /// <summary>
    /// Shared transport under every client. It is started each time a client is created, stopped
    /// when a resend request runs past the local history, and has its port changed by ChangePort.
    /// </summary>
    private readonly ILiveStreamConnection _liveStreamConnection;
    private readonly ILiveStreamClientFactory _liveStreamClientFactory;
    /// <summary>
    /// Holds the last acknowledged message id per fixture. It is written on every acknowledgement,
    /// on a resend request and at the start of a post-game submit. It is read when publishing
    /// starts, to decide whether a finalized match still needs a connection, and to fill progress
    /// events.
    /// </summary>
    private readonly ILiveStreamPublishStatusRepository _fixturePublishStatusRepository;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    /// <summary>
    /// Total time WaitForAuthentication polls a new client, in whole-second steps, before a
    /// post-game submit gives up.
    /// </summary>
    private readonly TimeSpan _publishConnectionAuthenticationTimeout;
    private readonly ILiveStreamPublishStateService _liveStreamPublishStateService;
    /// <summary>
    /// Source of the per-fixture LiveStream feed state. It is checked after each change and before
    /// each resend, so the read model is updated whether publishing is on or not.
    /// </summary>
    private readonly IPublishStateHandler _publishStateHandler;
    /// <summary>
    /// Converts the first-version setup events into their V2 forms, so each kind of setup change
    /// has a single path into MatchValue.
    /// </summary>
    private readonly IEventBackwardsResolver _eventBackwardsResolver;
    /// <summary>
    /// A separate game-state read model. It is used only to read the current period when a period
    /// setup is deleted.
    /// </summary>
    private readonly IGameStateAggregator _gameStateAggregator;
    /// <summary>
    /// Passed to every new MatchValue and used to measure how long a post-game submit waited for
    /// acknowledgement.
    /// </summary>
    private readonly TimeProvider _timeProvider;
    /// <summary>
    /// The one client in use, bound to a single fixture at a time. GetLiveStreamClient replaces it
    /// when another fixture is asked for, and DisposeLiveStreamClient sets it back to null. It is
    /// read and written outside the per-match locks.
    /// </summary>
    private ILiveStreamClient _liveStreamClient;
    /// <summary>
    /// Count of SubmitPostGameEdits calls currently running. It is changed only through
    /// Interlocked: incremented on entry and decremented in the call's finally block.
    /// </summary>
    private long _submitPostGameEditsInProgressCount;

    /// <summary>
    /// Raised from the client's Connecting, Connected and Disconnected callbacks. The event args
    /// carry the status and the disconnect message, but not the fixture id.
    /// </summary>
    public event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;

    /// <summary>
    /// Raised with a pair made of the last sequence id in the read model and an acknowledged id.
    /// Depending on the caller, that id comes from the repository, the client or the
    /// acknowledgement itself.
    /// </summary>
    public event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

    /// <summary>
    /// Stores the collaborators, hooks publish notifications and registers a handler for each event
    /// type. The second argument to the base constructor is passed through unchanged.
    /// </summary>
    public MatchWarehouseReadModelAggregator(
      IEventStreamSubscriber eventStreamSubscriber,
      ILiveStreamConnection liveStreamConnection,
      ILiveStreamClientFactory liveStreamClientFactory,
      ILiveStreamPublishStatusRepository fixturePublishStatusRepository,
      IGameRulesetProvider gameRulesetProvider,
      TimeSpan publishConnectionAuthenticationTimeout,
      ILiveStreamPublishStateService liveStreamPublishStateService,
      IPublishStateHandler publishStateHandler,
      IEventBackwardsResolver eventBackwardsResolver,
      IGameStateAggregator gameStateAggregator,
      TimeProvider timeProvider)
      : base(eventStreamSubscriber, 0)
    {
      this._liveStreamConnection = liveStreamConnection;
      this._liveStreamClientFactory = liveStreamClientFactory;
      this._fixturePublishStatusRepository = fixturePublishStatusRepository;
      this._gameRulesetProvider = gameRulesetProvider;
      this._publishConnectionAuthenticationTimeout = publishConnectionAuthenticationTimeout;
      this._liveStreamPublishStateService = liveStreamPublishStateService;
      this._publishStateHandler = publishStateHandler;
      this._eventBackwardsResolver = eventBackwardsResolver;
      this._gameStateAggregator = gameStateAggregator;
      this._timeProvider = timeProvider;
      // Both subscriptions are removed again in Dispose. They call back on whatever thread the
      // publish state service raises on.
      this._liveStreamPublishStateService.LiveStreamPublishStarted += new EventHandler<LiveStreamPublishStateEventArgs>(this.PublishStatusStarted);
      this._liveStreamPublishStateService.LiveStreamPublishStopped += new EventHandler<LiveStreamPublishStateEventArgs>(this.PublishStatusStopped);
      // Each setup event type is registered in a first-version form and a V2 form. The
      // first-version overload converts through the backwards resolver and calls the V2 overload,
      // so both forms change MatchValue and publish the same way.
      this.Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>((object) this, new Action<EventBasketball.TeamGeneralInfoUpdatedEventDto>(this.OnTeamGeneralInformationUpdated));
      this.Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>((object) this, new Action<EventBasketball.GameSetup.TeamGeneralInfoUpdatedEventDtoV2>(this.OnTeamGeneralInformationUpdated));
      this.Dispatcher.Register<TeamPlayersUpdatedEventDto>((object) this, new Action<EventBasketball.TeamPlayersUpdatedEventDto>(this.OnTeamPlayersUpdated));
      this.Dispatcher.Register<TeamPlayersUpdatedEventDtoV2>((object) this, new Action<EventBasketball.GameSetup.TeamPlayersUpdatedEventDtoV2>(this.OnTeamPlayersUpdated));
      this.Dispatcher.Register<TeamMembersUpdatedEventDto>((object) this, new Action<EventBasketball.TeamMembersUpdatedEventDto>(this.OnTeamMembersUpdated));
      this.Dispatcher.Register<TeamMembersUpdatedEventDtoV2>((object) this, new Action<EventBasketball.GameSetup.TeamMembersUpdatedEventDtoV2>(this.OnTeamMembersUpdated));
      this.Dispatcher.Register<OfficialsUpdatedEventDto>((object) this, new Action<EventBasketball.OfficialsUpdatedEventDto>(this.OnOfficialsUpdated));
      this.Dispatcher.Register<OfficialsUpdatedEventDtoV2>((object) this, new Action<EventBasketball.GameSetup.OfficialsUpdatedEventDtoV2>(this.OnOfficialsUpdated));
      this.Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>((object) this, new Action<EventBasketball.GeneralGameDetailsUpdatedEventDto>(this.OnGeneralGameDetailsUpdated));
      this.Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>((object) this, new Action<EventBasketball.GameSetup.GeneralGameDetailsUpdatedEventDtoV2>(this.OnGeneralGameDetailsUpdated));
      // License options and game rules go through the Action form of OnGameAction. They change the
      // read model but never publish or report progress.
      this.Dispatcher.Register<LicenseOptionsSetEventDto>((object) this, new Action<EventBasketball.LicenseOptionsSetEventDto>(this.OnLicenseOptionsSet));
      this.Dispatcher.Register<GameRulesUpdatedEventDto>((object) this, new Action<EventBasketball.GameRulesUpdatedEventDto>(this.OnGameSettingsUpdated));
      this.Dispatcher.Register<StatisticiansUpdatedEventDto>((object) this, new Action<EventBasketball.StatisticiansUpdatedEventDto>(this.OnStatisticiansUpdated));
      // Fixture clearing bypasses OnGameAction: it empties the MatchValue under its lock and
      // publishes nothing.
      this.Dispatcher.Register<FixtureClearedEventDto>((object) this, new Action<EventBasketball.FixtureClearedEventDto>(this.OnFixtureCleared));
      // Clock events all return messages and so are published. The clock state they carry comes
      // from the event, not from the game-state aggregator.
      this.Dispatcher.Register<ClockStartedEventDto>((object) this, new Action<EventBasketball.Clock.ClockStartedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<ClockStoppedEventDto>((object) this, new Action<EventBasketball.Clock.ClockStoppedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<ClockAdjustedEventDto>((object) this, new Action<EventBasketball.Clock.ClockAdjustedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<ClockModeChangedEventDto>((object) this, new Action<EventBasketball.Clock.ClockModeChangedEventDto>(this.ApplyEvent));
      // Match state control events pass the event's UTC time into MatchValue. Each returns
      // messages that are published when the fixture's feed is enabled.
      this.Dispatcher.Register<PregameStartedEventDto>((object) this, new Action<PregameStartedEventDto>(this.OnPregameStarted));
      this.Dispatcher.Register<MatchDelayedEventDto>((object) this, new Action<MatchDelayedEventDto>(this.OnMatchDelayed));
      this.Dispatcher.Register<MatchDelayCanceledEventDto>((object) this, new Action<MatchDelayCanceledEventDto>(this.OnMatchDelayCanceled));
      this.Dispatcher.Register<MatchStartedEventDto>((object) this, new Action<MatchStartedEventDto>(this.OnMatchStarted));
      this.Dispatcher.Register<MatchInterruptedEventDto>((object) this, new Action<MatchInterruptedEventDto>(this.OnMatchInterrupted));
      this.Dispatcher.Register<MatchCancelledEventDto>((object) this, new Action<MatchCancelledEventDto>(this.OnMatchCancelled));
      this.Dispatcher.Register<MatchRescheduledEventDto>((object) this, new Action<MatchRescheduledEventDto>(this.OnMatchRescheduled));
      this.Dispatcher.Register<MatchFinishedEventDto>((object) this, new Action<MatchFinishedEventDto>(this.OnMatchFinished));
      this.Dispatcher.Register<MatchEarlyFinishedEventDto>((object) this, new Action<MatchEarlyFinishedEventDto>(this.OnMatchEarlyFinished));
      this.Dispatcher.Register<MatchEarlyFinishEditedEventDto>((object) this, new Action<MatchEarlyFinishEditedEventDto>(this.OnMatchEarlyFinishEdited));
      this.Dispatcher.Register<MatchCompletedEventDto>((object) this, new Action<MatchCompletedEventDto>(this.OnMatchCompleted));
      this.Dispatcher.Register<MatchResultProtestedEventDto>((object) this, new Action<MatchResultProtestedEventDto>(this.OnMatchResultProtested));
      // Period control events. The three delete events below are routed to ApplyEvent overloads,
      // and only the setup deletion reads the game-state aggregator.
      this.Dispatcher.Register<PeriodSetupEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodSetupEventDto>(this.OnPeriodSetup));
      this.Dispatcher.Register<PeriodStartedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodStartedEventDto>(this.OnPeriodStarted));
      this.Dispatcher.Register<PeriodFinishedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodFinishedEventDto>(this.OnPeriodFinished));
      this.Dispatcher.Register<PeriodEarlyFinishedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodEarlyFinishedEventDto>(this.OnPeriodEarlyFinished));
      this.Dispatcher.Register<PeriodEarlyFinishEditedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodEarlyFinishEditedEventDto>(this.OnPeriodEarlyFinishEdited));
      this.Dispatcher.Register<PeriodConfirmedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodConfirmedEventDto>(this.OnPeriodConfirmed));
      this.Dispatcher.Register<PeriodSetupDeletedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodSetupDeletedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<PeriodStartDeletedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodStartDeletedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<PeriodFinishDeletedEventDto>((object) this, new Action<EventBasketball.PeriodControl.PeriodFinishDeletedEventDto>(this.ApplyEvent));
      // Registered and edited game actions (assists, blocks, fouls, free throws, jump balls,
      // rebounds, substitutions, field goals, timeouts, turnovers and steals). All of them go
      // through the message-returning OnGameAction.
      this.Dispatcher.Register<AssistRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.AssistRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<AssistEditedEventDto>((object) this, new Action<EventBasketball.Shots.AssistEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<BlockRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.BlockRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<BlockEditedEventDto>((object) this, new Action<EventBasketball.Shots.BlockEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulRegisteredEventDto>((object) this, new Action<EventBasketball.Fouls.FoulRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulAllocatedEventDto>((object) this, new Action<EventBasketball.Fouls.FoulAllocatedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulAllocatedToPersonEventDto>((object) this, new Action<EventBasketball.Fouls.FoulAllocatedToPersonEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulTypeAssignedEventDto>((object) this, new Action<EventBasketball.Fouls.FoulTypeAssignedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>((object) this, new Action<EventBasketball.Turnovers.OffensiveFoulTurnoverRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>((object) this, new Action<EventBasketball.Fouls.FoulAwardedWithFreeThrowsEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulInsertedEventDto>((object) this, new Action<EventBasketball.Fouls.FoulInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulEditedEventDto>((object) this, new Action<EventBasketball.Fouls.FoulEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulOnRegisteredEventDto>((object) this, new Action<EventBasketball.Fouls.FoulOnRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulOnEditedEventDto>((object) this, new Action<EventBasketball.Fouls.FoulOnEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FoulDoubleRegisteredEventDto>((object) this, new Action<EventBasketball.Fouls.FoulDoubleRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FreeThrowRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.FreeThrowRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.FreeThrowAutoReboundRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FreeThrowResultUpdatedEventDto>((object) this, new Action<EventBasketball.Shots.FreeThrowResultUpdatedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FreeThrowInsertedEventDto>((object) this, new Action<EventBasketball.Shots.FreeThrowInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FreeThrowEditedEventDto>((object) this, new Action<EventBasketball.Shots.FreeThrowEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<PlayersForJumpBallSelectedEventDto>((object) this, new Action<EventBasketball.JumpBalls.PlayersForJumpBallSelectedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallRegisteredEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallRecoveredEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallRecoveredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallEditedEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallSituationRegisteredEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallSituationRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallSituationInsertedEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallSituationInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<JumpBallSituationEditedEventDto>((object) this, new Action<EventBasketball.JumpBalls.JumpBallSituationEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<ReboundRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.ReboundRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<ReboundEditedEventDto>((object) this, new Action<EventBasketball.Shots.ReboundEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionGroupRegisteredEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionGroupRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionGroupInsertedEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionGroupInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionGroupEditedEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionGroupEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionsEditedEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionsEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionsInsertedEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionsInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<SubstitutionsRegisteredEventDto>((object) this, new Action<EventBasketball.Substitutions.SubstitutionsRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalRegisteredEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalAllocatedToPlayerEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalTeamUpdatedEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalTeamUpdatedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalShotTypeAssignedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalInsertedEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<FieldGoalEditedEventDto>((object) this, new Action<EventBasketball.Shots.FieldGoalEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TimeoutRegisteredEventDto>((object) this, new Action<EventBasketball.Timeouts.TimeoutRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TimeoutInsertedEventDto>((object) this, new Action<EventBasketball.Timeouts.TimeoutInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TimeoutEditedEventDto>((object) this, new Action<EventBasketball.Timeouts.TimeoutEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TurnoverRegisteredEventDto>((object) this, new Action<EventBasketball.Turnovers.TurnoverRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TurnoverAllocatedEventDto>((object) this, new Action<EventBasketball.Turnovers.TurnoverAllocatedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TurnoverTypeAssignedEventDto>((object) this, new Action<EventBasketball.Turnovers.TurnoverTypeAssignedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TurnoverInsertedEventDto>((object) this, new Action<EventBasketball.Turnovers.TurnoverInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TurnoverEditedEventDto>((object) this, new Action<EventBasketball.Turnovers.TurnoverEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<StealRegisteredEventDto>((object) this, new Action<EventBasketball.Turnovers.StealRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<StealEditedEventDto>((object) this, new Action<EventBasketball.Turnovers.StealEditedEventDto>(this.ApplyEvent));
      // A removal is keyed by the game action id alone. MatchValue decides which messages it
      // yields.
      this.Dispatcher.Register<GameActionRemovedEventDto>((object) this, new Action<EventBasketball.GameActionRemovedEventDto>(this.OnGameActionRemoved));
      this.Dispatcher.Register<HeadCoachChallengeRegisteredEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengeRegisteredEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<HeadCoachChallengeOutcomeAssignedEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengeOutcomeAssignedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<HeadCoachChallengeTypeAssignedEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengeTypeAssignedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<HeadCoachChallengeInsertedEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengeInsertedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<HeadCoachChallengeEditedEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengeEditedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<HeadCoachChallengePeriodTimeSetEventDto>((object) this, new Action<EventBasketball.HeadCoachChallenge.HeadCoachChallengePeriodTimeSetEventDto>(this.ApplyEvent));
      // Both modification event types share the name OnActionModified; the overload is chosen by
      // the parameter type of each Action.
      this.Dispatcher.Register<GameActionFieldLocationModifiedEventDto>((object) this, new Action<EventBasketball.GameActionFieldLocationModifiedEventDto>(this.OnActionModified));
      this.Dispatcher.Register<GameActionTimeModifiedEventDto>((object) this, new Action<EventBasketball.GameActionTimeModifiedEventDto>(this.OnActionModified));
      this.Dispatcher.Register<GameActionsFlagsModifiedEventDto>((object) this, new Action<EventBasketball.Flagging.GameActionsFlagsModifiedEventDto>(this.OnEventsFlagsModified));
      this.Dispatcher.Register<BallPossessionChangedEventDto>((object) this, new Action<EventBasketball.BallPossessionChangedEventDto>(this.OnBallPossessionChanged));
      this.Dispatcher.Register<PossessionArrowChangedEventDto>((object) this, new Action<EventBasketball.PossessionArrowChangedEventDto>(this.OnPossessionArrowChanged));
      this.Dispatcher.Register<ScoreStatusChangedEventDto>((object) this, new Action<EventBasketball.ScoreStatusChangedEventDto>(this.OnScoreStatusChanged));
      this.Dispatcher.Register<StartingFiveUpdatedEventDto>((object) this, new Action<EventBasketball.StartingFiveUpdatedEventDto>(this.OnStartingFiveUpdated));
      this.Dispatcher.Register<StartingFiveEditedEventDto>((object) this, new Action<EventBasketball.StartingFiveEditedEventDto>(this.OnStartingFiveEdited));
      // Players on court goes through the message-returning path, while shooting direction goes
      // through the Action path and is never published.
      this.Dispatcher.Register<PlayersOnCourtChangedEventDto>((object) this, new Action<EventBasketball.PlayersOnCourtChangedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>((object) this, new Action<EventBasketball.TeamShootingDirectionUpdatedEventDto>(this.ApplyEvent));
      this.Dispatcher.Register<GameActionsMovedEventDto>((object) this, new Action<EventBasketball.GameActionsMovedEventDto>(this.OnGameActionsMoved));
      // Confirmed post-game edits pass the flagged action count into MatchValue. The resulting
      // messages are then sent like any other change, but only if a client already exists for the
      // fixture.
      this.Dispatcher.Register<PostGameEditsConfirmedEventDto>((object) this, new Action<PostGameEditsConfirmedEventDto>(this.OnPostGameEditsConfirmed));
    }

    /// <summary>
    /// Tells the base class to recreate the aggregated value on bootstrap. While MatchValue reports
    /// IsRebootstrapping, OnGameAction skips the progress event but still publishes.
    /// </summary>
    protected override bool RecreateAggregatedValueOnBootstrap => true;

    /// <summary>
    /// Looked up fresh on every call, with no caching. A feed switched off mid-stream takes effect
    /// on the very next event.
    /// </summary>
    private bool IsPublishEnabled(string fixtureId) => this._publishStateHandler.GetPublishState(fixtureId, FeedType.LiveStream).IsEnabled;

    /// <summary>
    /// Ensures the MatchValue exists and reports progress, then decides whether to connect. The
    /// check compares the stored acknowledged id with the match-complete message id. Examples:
    /// acknowledged 120 and complete 118 means no launch; acknowledged 100 and complete 118
    /// launches; no stored status, or no complete id, launches.
    /// </summary>
    private void PublishStatusStarted(object sender, LiveStreamPublishStateEventArgs e)
    {
      this.Logger.Debug("[{0}] Receive publish enabled. Launching livestream client.", (object) e.FixtureId);
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(e.FixtureId);
      this.OnLiveStreamProgressChanged(e.FixtureId, orCreateAggregatedValue.LastSequenceId);
      int? acknowledgedMessageId = this._fixturePublishStatusRepository.Get(e.FixtureId)?.LastAcknowledgedMessageId;
      // A missing match-complete id becomes 0, which the check below treats as "not finalized".
      int matchCompleteMessageId = orCreateAggregatedValue.MatchCompleteMessageId ?? 0;
      if (acknowledgedMessageId.HasValue && matchCompleteMessageId != 0)
      {
        int? nullable = acknowledgedMessageId;
        int messageId = matchCompleteMessageId;
        // Reached only when both ids are known. An acknowledged id equal to the complete id also
        // counts as finished.
        if (nullable.GetValueOrDefault() >= messageId && nullable.HasValue)
        {
          this.Logger.Notice("It was finalized and acknowledged by Stats Engine. Last acknowledged ID: {0}, Finalization ID: {1}). Not launching live stream connection.Fixture ID: {2}", (object) acknowledgedMessageId.GetValueOrDefault(), (object) matchCompleteMessageId, (object) e.FixtureId);
          return;
        }
      }
      // Connects eagerly, with resending bound. It does not wait for authentication.
      this.LaunchLiveStreamClient(e.FixtureId);
    }

    /// <summary>
    /// Has an effect only when the current client belongs to this fixture. The client is disposed
    /// later, after its disconnect task ends.
    /// </summary>
    private void PublishStatusStopped(object sender, LiveStreamPublishStateEventArgs e)
    {
      this.Logger.Debug("[{0}] Receive publish disabled. Disconnecting livestream client.", (object) e.FixtureId);
      this.Disconnect(e.FixtureId);
    }

    /// <summary>
    /// Read under the same lock the handlers use, so the id never reflects a half-applied change.
    /// </summary>
    public int GetLastSequenceId(string fixtureId)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
      lock (orCreateAggregatedValue)
        return orCreateAggregatedValue.LastSequenceId;
    }

    /// <summary>
    /// The lock keeps MatchValue from changing while it builds the list. Which messages come back
    /// for a given id is decided by MatchValue.
    /// </summary>
    public IReadOnlyList<IdMessageBase> GetActionMessagesFromSequenceId(
      string fixtureId,
      int messageSequenceId)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
      lock (orCreateAggregatedValue)
        return (IReadOnlyList<IdMessageBase>) orCreateAggregatedValue.GetActionMessagesFromSequenceId(messageSequenceId);
    }

    /// <summary>
    /// Runs under the match lock but neither publishes nor raises a progress event. A connected
    /// warehouse therefore gets nothing from this call itself.
    /// </summary>
    private void OnFixtureCleared(FixtureClearedEventDto @event)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
      lock (orCreateAggregatedValue)
        orCreateAggregatedValue.Clear();
    }

    /// <summary>
    /// Goes through the Action overload: options are stored but nothing is published.
    /// </summary>
    private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event) => this.OnGameAction((Event) @event, (Action<MatchValue>) (match => match.SetLicenseOptions(@event)));

    private void OnPregameStarted(PregameStartedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.StartPregame()));

    /// <summary>
    /// The cast truncates the delay to whole minutes. A delay of 1 minute 45 seconds has
    /// TotalMinutes 1.75 and is passed as 1; a delay under a minute becomes 0.
    /// </summary>
    private void OnMatchDelayed(MatchDelayedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.DelayGame(@event.UtcEventTime, (int) @event.Delay.TotalMinutes, @event.DelayReason)));

    private void OnMatchDelayCanceled(MatchDelayCanceledEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.CancelMatchDelay(@event.UtcEventTime)));

    private void OnMatchStarted(MatchStartedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.StartGame(@event.UtcEventTime)));

    /// <summary>
    /// The interruption carries the period clock time and delay straight from the event into
    /// MatchValue.
    /// </summary>
    private void OnMatchInterrupted(MatchInterruptedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InterruptGame(@event.UtcEventTime, @event.PeriodClockTime, @event.Delay, @event.InterruptionReason)));

    private void OnMatchCancelled(MatchCancelledEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.CancelGame(@event.UtcEventTime)));

    private void OnMatchFinished(MatchFinishedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.FinishGame(@event.UtcEventTime)));

    /// <summary>
    /// The game time is taken from the nested GameTime of the event's GameTime. The editing handler
    /// below does the same.
    /// </summary>
    private void OnMatchEarlyFinished(MatchEarlyFinishedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.FinishGameEarly(@event.UtcEventTime, @event.GameTime.GameTime, @event.Reason)));

    private void OnMatchEarlyFinishEdited(MatchEarlyFinishEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditGameEarlyFinish(@event.UtcEventTime, @event.GameTime.GameTime, @event.Reason)));

    private void OnMatchRescheduled(MatchRescheduledEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RescheduleGame(@event.UtcEventTime)));

    /// <summary>
    /// Completion carries the flagged action count. PublishStatusStarted and the acknowledgement
    /// handler later read the match-complete message id held on MatchValue.
    /// </summary>
    private void OnMatchCompleted(MatchCompletedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.CompleteGame(@event.UtcEventTime, @event.FlaggedActionsCount)));

    private void OnMatchResultProtested(MatchResultProtestedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ProtestGameResult(@event.UtcEventTime)));

    private void OnBallPossessionChanged(BallPossessionChangedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ChangePossession(@event.UtcEventTime, @event.BallPossession)));

    /// <summary>
    /// Uses the event's TimeActualUtc and GameTime instead of UtcEventTime. The score status
    /// handler below uses ActionTime in the same way.
    /// </summary>
    private void OnPossessionArrowChanged(PossessionArrowChangedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ChangePossessionArrow(@event.TimeActualUtc, @event.GameTime, @event.PossessionArrow)));

    private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ChangeScoreStatus(@event.ActionTime, @event.Status)));

    private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetStartingFive(@event.Team1StartingFive, @event.Team2StartingFive)));

    private void OnStartingFiveEdited(StartingFiveEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditStartingFive(@event.Team1StartingFive, @event.Team2StartingFive)));

    private void ApplyEvent(PlayersOnCourtChangedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.UpdatePlayersOnCourt(@event.TeamId, @event.PlayerOnCourtIds)));

    /// <summary>
    /// Shooting direction uses the Action overload, so it updates the read model without sending
    /// anything.
    /// </summary>
    private void ApplyEvent(TeamShootingDirectionUpdatedEventDto @event) => this.OnGameAction((Event) @event, (Action<MatchValue>) (match => match.UpdateTeamShootingSide(@event.Team1ShootingDirection, @event.Team2ShootingDirection)));

    /// <summary>
    /// Passes the whole set of flag updates in one call. All resulting messages are published
    /// together under one lock.
    /// </summary>
    private void OnEventsFlagsModified(GameActionsFlagsModifiedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.HandleGameActionsFlagsUpdates(@event.UtcEventTime, @event.GameActionsWithFlagsUpdated)));

    private void OnActionModified(GameActionTimeModifiedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.UpdateGameActionTime(@event.GameActionId, @event.GameClockTime, @event.UtcEventTime)));

    private void OnActionModified(GameActionFieldLocationModifiedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.UpdateLocation(@event.UtcEventTime, @event.GameActionId, @event.Location)));

    /// <summary>
    /// The period comes from the event itself. This differs from the setup-deletion handler, which
    /// reads it from the game-state aggregator.
    /// </summary>
    private void OnPeriodSetup(EventBasketball.PeriodControl.PeriodSetupEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupPeriod(@event.UtcEventTime, @event.Period)));

    private void OnPeriodFinished(EventBasketball.PeriodControl.PeriodFinishedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EndPeriod(@event.UtcEventTime)));

    /// <summary>
    /// Shares EndPeriod with the normal finish, with the early finish's game time added.
    /// </summary>
    private void OnPeriodEarlyFinished(EventBasketball.PeriodControl.PeriodEarlyFinishedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EndPeriod(@event.UtcEventTime, @event.GameTime)));

    private void OnPeriodEarlyFinishEdited(EventBasketball.PeriodControl.PeriodEarlyFinishEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditPeriodEnd(@event.UtcEventTime, @event.GameTime)));

    private void OnPeriodConfirmed(EventBasketball.PeriodControl.PeriodConfirmedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ConfirmPeriod(@event.UtcEventTime)));

    private void OnPeriodStarted(EventBasketball.PeriodControl.PeriodStartedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.StartPeriod(@event.UtcEventTime)));

    /// <summary>
    /// The deleted setup's period number, length and overtime flag come from whatever the
    /// game-state aggregator holds when this handler runs. They are captured before the match lock
    /// is taken.
    /// </summary>
    private void ApplyEvent(EventBasketball.PeriodControl.PeriodSetupDeletedEventDto @event)
    {
      GameStateValue aggregatedValue = this._gameStateAggregator.GetAggregatedValue(@event.FixtureId);
      // With no current period the handler throws before touching MatchValue, so the read model is
      // left unchanged. The exception goes to the dispatcher.
      if (aggregatedValue.CurrentPeriodInfo == null)
        throw new InvalidOperationException("Current period does not exist.");
      EventBasketball.PeriodControl.PeriodInfoDto period = new EventBasketball.PeriodControl.PeriodInfoDto(aggregatedValue.CurrentPeriodInfo.Period.Number, aggregatedValue.CurrentPeriodInfo.Length, aggregatedValue.CurrentPeriodInfo.Period.IsOvertime);
      this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.DeletePeriodSetup(@event.UtcEventTime, period)));
    }

    private void ApplyEvent(EventBasketball.PeriodControl.PeriodStartDeletedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.DeletePeriodStart(@event.UtcEventTime)));

    private void ApplyEvent(EventBasketball.PeriodControl.PeriodFinishDeletedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.DeletePeriodEnd(@event.UtcEventTime)));

    private void OnGameActionRemoved(GameActionRemovedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RemoveAction(@event.GameActionId, @event.UtcEventTime)));

    private void ApplyEvent(AssistRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddAssist(@event.GameActionId, @event.ShotId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(AssistEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditAssist(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(BlockRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddBlock(@event.GameActionId, @event.FieldGoalId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(BlockEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditBlock(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(FoulRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddFoul(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Location)));

    private void ApplyEvent(FoulDoubleRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddFoulDouble(@event.GameActionId, @event.FirstFoulId, @event.PersonId)));

    private void ApplyEvent(FoulAllocatedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AllocateFoul(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    /// <summary>
    /// Only fouls allocated to players are applied. A null role counts as a player, so null or
    /// Player calls AllocateFoul. Any other role returns without changing the read model.
    /// </summary>
    private void ApplyEvent(FoulAllocatedToPersonEventDto @event)
    {
      PersonRoleDto? role = @event.Role;
      if (!(!role.HasValue || role.GetValueOrDefault() == PersonRoleDto.Player))
        return;
      this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AllocateFoul(@event.GameActionId, @event.PersonId, @event.UtcEventTime)));
    }

    private void ApplyEvent(FoulTypeAssignedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AssignFoulType(@event.GameActionId, @event.FoulType, @event.UtcEventTime)));

    private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RegisterOffensiveFoulTurnover(@event.GameActionId, @event.FoulId, @event.UtcEventTime)));

    private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AwardFoulWithFreeThrows(@event.GameActionId, @event.FreeThrowCount, @event.MissedAttemptThreshold, @event.UtcEventTime)));

    /// <summary>
    /// Insert handlers take a Position from the event, which MatchValue uses to place the action
    /// within the existing history instead of appending it.
    /// </summary>
    private void ApplyEvent(FoulInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertFoul(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PersonId, @event.PersonRole, @event.FoulType, @event.AwardedFreeThrowCount, @event.MissedAttemptThreshold)));

    private void ApplyEvent(FoulEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditFoul(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PersonId, @event.PersonRole, @event.FoulType, @event.AwardedFreeThrowCount, @event.MissedAttemptThreshold)));

    private void ApplyEvent(FoulOnRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddFoulOn(@event.GameActionId, @event.FoulId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(FoulOnEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditFoulOn(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    /// <summary>
    /// Free throws carry their place in the shot sequence and their scoring context, such as
    /// second-chance points, fast break and points from turnover. These go straight into
    /// MatchValue.
    /// </summary>
    private void ApplyEvent(FreeThrowRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddFreeThrow(@event.GameActionId, @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover)));

    private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RegisterFreeThrowAutoRebound(@event.GameActionId, @event.FreeThrowId, @event.UtcEventTime)));

    private void ApplyEvent(FreeThrowResultUpdatedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.UpdateFreeThrowResult(@event.GameActionId, @event.Succeeded, @event.UtcEventTime)));

    private void ApplyEvent(FreeThrowInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertFreeThrow(@event.Position, @event.GameActionId, @event.GameTime, @event.TeamId, @event.ShotSequenceNo, @event.SequenceLength, @event.PlayerId, @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover)));

    private void ApplyEvent(FreeThrowEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditFreeThrow(@event.GameActionId, @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover)));

    /// <summary>
    /// Jump ball player selection uses the Action overload and is never published on its own.
    /// </summary>
    private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event) => this.OnGameAction((Event) @event, (Action<MatchValue>) (match => match.SetJumpBallPlayers(@event.Team1PlayerId, @event.Team2PlayerId)));

    private void ApplyEvent(JumpBallRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddJumpBall(@event.GameActionId, @event.GameTime)));

    /// <summary>
    /// Recovery links the won and lost jump ball ids and the winning team. MatchValue works out any
    /// messages from them.
    /// </summary>
    private void ApplyEvent(JumpBallRecoveredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RecoverJumpBall(@event.GameActionId, @event.GameTime, @event.JumpBallWonId, @event.JumpBallLostId, @event.WinnerTeamId)));

    private void ApplyEvent(JumpBallEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditJumpBall(@event.GameActionId, @event.Team1PlayerId, @event.Team2PlayerId, @event.WinnerTeamId, @event.UtcEventTime)));

    private void ApplyEvent(JumpBallSituationRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime, @event.BallAwardedTeamId)));

    private void ApplyEvent(JumpBallSituationInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertJumpBallSituation(@event.Position, @event.GameActionId, @event.Reason, @event.GameTime, @event.BallAwardedTeamId)));

    private void ApplyEvent(JumpBallSituationEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime)));

    private void ApplyEvent(ReboundRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddRebound(@event.GameActionId, @event.GameTime, @event.ShotId, @event.TeamId, @event.PlayerId, @event.IsDeadBall)));

    private void ApplyEvent(ReboundEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditRebound(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId, @event.IsDeadBall)));

    /// <summary>
    /// The group forms take one team's substitutions. The plural forms below take both teams'
    /// substitutions and the resulting players on court.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddSubstitution(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions)));

    private void ApplyEvent(SubstitutionGroupInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertSubstitution(@event.Position, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions)));

    /// <summary>
    /// Edits pass modified, added and deleted substitution ids separately, so MatchValue can apply
    /// each kind against the existing group.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditSubstitutionGroup(@event.SubstitutionGroupId, @event.TeamId, @event.GameTime, @event.ModifiedSubstitutions, @event.AddedSubstitutions, @event.DeletedSubstitutionIds)));

    private void ApplyEvent(SubstitutionsRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddSubstitutions(@event.SubstitutionGroupId, @event.GameTime, @event.Team1PlayerSubstitutions, @event.Team2PlayerSubstitutions, @event.Team1PlayersOnCourt, @event.Team2PlayersOnCourt)));

    private void ApplyEvent(SubstitutionsEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditSubstitutions(@event.SubstitutionGroupId, @event.GameTime, @event.Team1AddedSubstitutions, @event.Team2AddedSubstitutions, @event.Team1DeletedSubstitutionIds, @event.Team2DeletedSubstitutionIds, @event.Team1PlayersOnCourt, @event.Team2PlayersOnCourt)));

    private void ApplyEvent(SubstitutionsInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertSubstitutions(@event.Position, @event.SubstitutionGroupId, @event.GameTime, @event.Team1PlayerSubstitutions, @event.Team2PlayerSubstitutions, @event.Team1PlayersOnCourt, @event.Team2PlayersOnCourt)));

    /// <summary>
    /// Registration carries no player or shot type. Those arrive later through the allocation and
    /// shot-type events below.
    /// </summary>
    private void ApplyEvent(FieldGoalRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover)));

    private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AllocateFieldGoalToPlayer(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(FieldGoalTeamUpdatedEventDto updatedEvent) => this.OnGameAction((Event) updatedEvent, (Func<MatchValue, IdMessageBase[]>) (match => match.UpdateFieldGoalTeam(updatedEvent.GameActionId, updatedEvent.TeamId, updatedEvent.UtcEventTime)));

    private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AssignFieldGoalShotType(@event.GameActionId, @event.ShotType, @event.IsFastBreak, @event.UtcEventTime)));

    private void ApplyEvent(FieldGoalInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertFieldGoal(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.ShotType, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover)));

    private void ApplyEvent(FieldGoalEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.ShotType, @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover)));

    private void ApplyEvent(TimeoutRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId)));

    private void ApplyEvent(TimeoutInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertTimeout(@event.Position, @event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview)));

    private void ApplyEvent(TimeoutEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview)));

    private void ApplyEvent(TurnoverRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId)));

    private void ApplyEvent(TurnoverAllocatedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AllocateTurnover(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    /// <summary>
    /// The 24-second turnover output flag is read from the default game ruleset each time this
    /// runs, not from the fixture's rules. The insert and edit handlers below do the same.
    /// </summary>
    private void ApplyEvent(TurnoverTypeAssignedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AssignTurnoverType(@event.GameActionId, @event.TurnoverType, @event.UtcEventTime, this._gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput)));

    /// <summary>
    /// The steal's player id is wrapped as a nullable to match the AddSteal signature.
    /// </summary>
    private void ApplyEvent(StealRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AddSteal(@event.GameActionId, @event.TurnoverId, new long?(@event.PlayerId), @event.UtcEventTime)));

    private void ApplyEvent(StealEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditSteal(@event.GameActionId, @event.PlayerId, @event.UtcEventTime)));

    private void ApplyEvent(TurnoverInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertTurnover(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType, this._gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput)));

    private void ApplyEvent(TurnoverEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType, this._gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.Use24SecTurnoverForOutput)));

    private void ApplyEvent(HeadCoachChallengeRegisteredEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.RegisterHeadCoachChallenge(@event.GameActionId, @event.GameTime, @event.TeamId)));

    /// <summary>
    /// The sub type is wrapped as a nullable to match the signature that the edit and insert
    /// handlers also use.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeTypeAssignedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AssignHeadCoachChallengeType(@event.GameActionId, @event.UtcEventTime, new HeadCoachChallengeSubTypeDto?(@event.SubType))));

    private void ApplyEvent(HeadCoachChallengeOutcomeAssignedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AssignHeadCoachChallengeOutcome(@event.GameActionId, @event.UtcEventTime, @event.Outcome)));

    private void ApplyEvent(HeadCoachChallengeEditedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.EditHeadCoachChallenge(@event.GameActionId, @event.GameTime, @event.UtcEventTime, @event.TeamId, @event.SubType, @event.Outcome)));

    private void ApplyEvent(HeadCoachChallengePeriodTimeSetEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetHeadCoachChallengePeriodTime(@event.GameActionId, @event.GameTime, @event.UtcEventTime)));

    private void ApplyEvent(HeadCoachChallengeInsertedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.InsertHeadCoachChallenge(@event.Position, @event.GameActionId, @event.GameTime, @event.TeamId, @event.SubType, @event.Outcome)));

    private void ApplyEvent(ClockModeChangedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ChangeClockMode(@event.IsAutomatic, @event.ActionTime)));

    /// <summary>
    /// The adjustment is cast to whole seconds, which truncates toward zero. An adjustment of -2.7
    /// seconds is passed as -2, and one of 0.9 seconds as 0.
    /// </summary>
    private void ApplyEvent(ClockAdjustedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.AdjustClock(new int?((int) @event.Adjustment.TotalSeconds), @event.ClockStateAfterAdjustment)));

    private void ApplyEvent(ClockStoppedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.StopClock(@event.ClockState)));

    private void ApplyEvent(ClockStartedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.StartClock(@event.ClockState)));

    /// <summary>
    /// Game rules create the setup through the Action overload: the setup changes, but no messages
    /// are sent.
    /// </summary>
    private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event) => this.OnGameAction((Event) @event, (Action<MatchValue>) (match => match.CreateSetup(@event.GameRules)));

    private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupStatisticians(@event.Statisticians)));

    /// <summary>
    /// Converts a first-version officials event and calls the V2 overload. Each setup handler pair
    /// below follows the same pattern.
    /// </summary>
    private void OnOfficialsUpdated(EventBasketball.OfficialsUpdatedEventDto @event) => this.OnOfficialsUpdated(this._eventBackwardsResolver.ResolveOfficials(@event));

    /// <summary>
    /// ToArray copies the officials into a fresh array before handing them to MatchValue.
    /// </summary>
    private void OnOfficialsUpdated(EventBasketball.GameSetup.OfficialsUpdatedEventDtoV2 @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupOfficials(((IEnumerable<EventBasketball.GameSetup.OfficialInfoDtoV2>) @event.Officials).ToArray<EventBasketball.GameSetup.OfficialInfoDtoV2>())));

    private void OnTeamMembersUpdated(EventBasketball.TeamMembersUpdatedEventDto @event) => this.OnTeamMembersUpdated(this._eventBackwardsResolver.ResolveTeamMembers(@event));

    /// <summary>
    /// Team members are applied through SetupTeamCoaches, keyed by team id.
    /// </summary>
    private void OnTeamMembersUpdated(EventBasketball.GameSetup.TeamMembersUpdatedEventDtoV2 @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupTeamCoaches(@event.TeamId, ((IEnumerable<EventBasketball.GameSetup.TeamMemberInfoDtoV2>) @event.Members).ToArray<EventBasketball.GameSetup.TeamMemberInfoDtoV2>())));

    private void OnTeamPlayersUpdated(EventBasketball.TeamPlayersUpdatedEventDto @event) => this.OnTeamPlayersUpdated(this._eventBackwardsResolver.ResolveTeamPlayers(@event));

    private void OnTeamPlayersUpdated(EventBasketball.GameSetup.TeamPlayersUpdatedEventDtoV2 @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupTeamPlayers(@event.TeamId, @event.Players)));

    private void OnTeamGeneralInformationUpdated(EventBasketball.TeamGeneralInfoUpdatedEventDto @event) => this.OnTeamGeneralInformationUpdated(this._eventBackwardsResolver.ResolveTeamDetails(@event));

    private void OnTeamGeneralInformationUpdated(EventBasketball.GameSetup.TeamGeneralInfoUpdatedEventDtoV2 @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetupTeamDetails(@event.TeamId, @event.TeamInfo)));

    private void OnGeneralGameDetailsUpdated(EventBasketball.GeneralGameDetailsUpdatedEventDto @event) => this.OnGeneralGameDetailsUpdated(this._eventBackwardsResolver.ResolveGameDetails(@event));

    /// <summary>
    /// The whole V2 event is passed in, so MatchValue takes whichever general details it needs.
    /// </summary>
    private void OnGeneralGameDetailsUpdated(EventBasketball.GameSetup.GeneralGameDetailsUpdatedEventDtoV2 @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.SetGeneralInfo(@event)));

    /// <summary>
    /// The moved actions are placed after the target event id given by the event.
    /// </summary>
    private void OnGameActionsMoved(EventBasketball.GameActionsMovedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.MoveGameEvents(@event.TargetEventIdToInsertAfter, @event.GameEventIds)));

    private void OnPostGameEditsConfirmed(PostGameEditsConfirmedEventDto @event) => this.OnGameAction((Event) @event, (Func<MatchValue, IdMessageBase[]>) (match => match.ConfirmPostGameEdits(@event.FlaggedActionsCount)));

    /// <summary>
    /// Used for changes that yield no messages. It locks and applies the change with no publish
    /// check, progress event or client access.
    /// </summary>
    private void OnGameAction(Event @event, Action<MatchValue> updater)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
      lock (orCreateAggregatedValue)
        updater(orCreateAggregatedValue);
    }

    /// <summary>
    /// Applies the change under the fixture lock and then publishes its messages while still
    /// holding it. This keeps another event for the same fixture from interleaving its send. The
    /// messages are built even when publishing is disabled, because the change itself must always
    /// be applied.
    /// </summary>
    private void OnGameAction(Event @event, Func<MatchValue, IdMessageBase[]> eventHandler)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
      lock (orCreateAggregatedValue)
      {
        IdMessageBase[] messages = eventHandler(orCreateAggregatedValue);
        // With publishing off, the change is kept but its messages are dropped. A later resend or
        // post-game submit reads them back from MatchValue history.
        if (!this.IsPublishEnabled(@event.FixtureId))
          return;
        // The progress event reports the sequence id after this change, paired with the stored
        // acknowledged id.
        if (!orCreateAggregatedValue.IsRebootstrapping)
          this.OnLiveStreamProgressChanged(@event.FixtureId, orCreateAggregatedValue.LastSequenceId);
        // Sent even during a rebuild; only the progress event is skipped then.
        this.PublishMessagesToLiveStream(orCreateAggregatedValue, (IEnumerable<IdMessageBase>) messages);
      }
    }

    /// <summary>
    /// Each fixture's value gets the shared time provider.
    /// </summary>
    protected override MatchValue CreateAggregatedValue(string fixtureId) => new MatchValue(fixtureId, this._timeProvider);

    protected override void AfterRebootstrap(string fixtureId, MatchValue aggregatedValue)
    {
    }

    /// <summary>
    /// Binds resend handling and returns without waiting for the client to connect or authenticate.
    /// </summary>
    private void LaunchLiveStreamClient(string fixtureId) => this.GetLiveStreamClient(fixtureId, true, true);

    /// <summary>
    /// Used only by SubmitPostGameEdits. A client created here has no resend handler. An existing
    /// client for the same fixture is returned as it is, with its resend handler still bound.
    /// </summary>
    private ILiveStreamClient GetLiveStreamClientWithoutResending(string fixtureId)
    {
      ILiveStreamClient client = this.GetLiveStreamClient(fixtureId, true, false);
      // A client that does not authenticate within the timeout fails the submit, so the caller's
      // lock on the match is released.
      if (!this.WaitForAuthentication(client, this._publishConnectionAuthenticationTimeout, 1))
        throw new TimeoutException($"Could not authenticate with the warehouse in {this._publishConnectionAuthenticationTimeout.TotalSeconds} seconds.");
      return client;
    }

    /// <summary>
    /// Returns the current client if it belongs to this fixture. A client for another fixture is
    /// disposed first. Without forceCreate the result is null. For example, with a client for
    /// fixture A, a call for B without forceCreate disposes A's client and returns null.
    /// </summary>
    private ILiveStreamClient GetLiveStreamClient(
      string fixtureId,
      bool forceCreate = false,
      bool bindMessageResending = true)
    {
      if (this._liveStreamClient != null && this._liveStreamClient.FixtureId != fixtureId)
        this.DisposeLiveStreamClient();
      // The bools are combined with &, which evaluates both sides; the result is the same as with
      // &&.
      if (this._liveStreamClient == null & forceCreate)
      {
        this.Logger.Debug("Creating LiveStreamClient for Fixture ID: {0}", (object) fixtureId);
        // The factory gets the shared connection, so every client created here uses one transport.
        this._liveStreamClient = this._liveStreamClientFactory.CreateClient(this._liveStreamConnection, fixtureId);
        this._liveStreamClient.Connected += new EventHandler(this.LiveStreamClientConnected);
        this._liveStreamClient.Disconnected += new EventHandler<DisconnectEventArgs>(this.LiveStreamClientDisconnected);
        this._liveStreamClient.Connecting += new EventHandler(this.LiveStreamClientConnecting);
        this._liveStreamClient.OutgoingMessagesQueued += new EventHandler<FixtureMessageEventArgs>(this.LiveStreamClientOnOutgoingMessagesQueued);
        this._liveStreamClient.MessageAcknowledged += new EventHandler<FixtureMessageEventArgs>(this.LiveStreamClientMessageAcknowledged);
        // Resend requests are answered only when this is bound; the post-game submit path leaves
        // it unbound.
        if (bindMessageResending)
          this._liveStreamClient.MessageResendingRequested += new EventHandler<FixtureMessageEventArgs>(this.LiveStreamClientMessageResendingRequested);
        // The connection is started on each creation, not once for the lifetime of this object.
        this._liveStreamConnection.Start();
      }
      return this._liveStreamClient;
    }

    /// <summary>
    /// Reports progress using the sending client's LastConfirmedMessageId as the acknowledged
    /// value, not the stored one. It runs without the match lock.
    /// </summary>
    private void LiveStreamClientOnOutgoingMessagesQueued(object sender, FixtureMessageEventArgs e)
    {
      ILiveStreamClient liveStreamClient = (ILiveStreamClient) sender;
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(e.FixtureId);
      this.OnLiveStreamProgressChanged(e.FixtureId, orCreateAggregatedValue.LastSequenceId, liveStreamClient.LastConfirmedMessageId);
    }

    /// <summary>
    /// The acknowledged id is stored first, so a later publish start sees it even if the steps
    /// below fail. The connection closes once the match has a complete message id and the
    /// acknowledgement equals LastSequenceId. With complete 118 and LastSequenceId 125,
    /// acknowledgement 125 disconnects and 124 does not.
    /// </summary>
    private void LiveStreamClientMessageAcknowledged(object sender, FixtureMessageEventArgs e)
    {
      this.StoreLiveStreamPublishStatus(e.FixtureId, e.MessageId);
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(e.FixtureId);
      this.OnLiveStreamProgressChanged(e.FixtureId, orCreateAggregatedValue.LastSequenceId, e.MessageId);
      int? nullable = orCreateAggregatedValue.MatchCompleteMessageId;
      if (!nullable.HasValue)
        return;
      // Compares against LastSequenceId rather than the complete id, so edits made after
      // completion keep the connection open until they too are acknowledged.
      int lastAcknowledgedMessageId = e.MessageId;
      nullable = orCreateAggregatedValue.LastSequenceId;
      int num = nullable.Value;
      if (lastAcknowledgedMessageId != num)
        return;
      int index = e.MessageId;
      nullable = orCreateAggregatedValue.LastSequenceId;
      object[] objArray = [(object) e.FixtureId, (object) index, (object) nullable.Value, (object) orCreateAggregatedValue.MatchCompleteMessageId];
      this.Logger.Info("[{0}] Disconnecting SE publish connection. All messages were sent. Acknowledged message id {1}, last sequence id in aggregator {2}, finalization message id {3}", objArray);
      this.Disconnect(e.FixtureId);
    }

    /// <summary>
    /// Overwrites the fixture's stored status. The stored id can go down: a resend request for 50
    /// stores 49, and a post-game submit stores the client's confirmed id.
    /// </summary>
    private void StoreLiveStreamPublishStatus(string fixtureId, int lastAcknowledgedMessageId) => this._fixturePublishStatusRepository.Store(new LiveStreamPublishStatus()
    {
      FixtureId = fixtureId,
      LastAcknowledgedMessageId = lastAcknowledgedMessageId
    });

    private void OnLiveStreamProgressChanged(string fixtureId, int lastSentMessageId)
    {
      // With no stored status the acknowledged id is reported as 0.
      int lastAcknowledgedMessageId = this._fixturePublishStatusRepository.Get(fixtureId)?.LastAcknowledgedMessageId ?? 0;
      this.OnLiveStreamProgressChanged(fixtureId, lastSentMessageId, lastAcknowledgedMessageId);
    }

    private void OnLiveStreamProgressChanged(
      string fixtureId,
      int lastSentMessageId,
      int lastAcknowledgedMessageId)
    {
      // The handler is copied to a local so an unsubscribe between the null check and the call
      // cannot leave a null delegate.
      EventHandler<LiveStreamProgressChangedEventArgs> streamProgressChanged = this.LiveStreamProgressChanged;
      if (streamProgressChanged == null)
        return;
      streamProgressChanged((object) this, new LiveStreamProgressChangedEventArgs(fixtureId, new LiveStreamProgress(lastSentMessageId, lastAcknowledgedMessageId)));
    }

    /// <summary>
    /// Detaches callbacks and disposes the client. The field is cleared in the finally block even
    /// if Dispose throws, so the next GetLiveStreamClient can create a new client.
    /// </summary>
    private void DisposeLiveStreamClient()
    {
      if (this._liveStreamClient == null)
        return;
      this.Logger.Debug("Disposing LiveStreamClient for Fixture ID: {0}", (object) this._liveStreamClient.FixtureId);
      try
      {
        this._liveStreamClient.Connected -= new EventHandler(this.LiveStreamClientConnected);
        this._liveStreamClient.Disconnected -= new EventHandler<DisconnectEventArgs>(this.LiveStreamClientDisconnected);
        this._liveStreamClient.Connecting -= new EventHandler(this.LiveStreamClientConnecting);
        this._liveStreamClient.MessageResendingRequested -= new EventHandler<FixtureMessageEventArgs>(this.LiveStreamClientMessageResendingRequested);
        this._liveStreamClient.MessageAcknowledged -= new EventHandler<FixtureMessageEventArgs>(this.LiveStreamClientMessageAcknowledged);
        this._liveStreamClient.Dispose();
      }
      finally
      {
        this._liveStreamClient = (ILiveStreamClient) null;
      }
    }

    /// <summary>
    /// Sends only the messages MatchValue allows to be streamed. If filtering throws, the error is
    /// logged and this batch is not sent. Nothing here retries it.
    /// </summary>
    private void PublishMessagesToLiveStream(
      MatchValue match,
      IEnumerable<IdMessageBase> messages)
    {
      IdMessageBase[] source;
      try
      {
        source = match.FilterMessagesAllowedToBeStreamed(messages).ToArray<IdMessageBase>();
      }
      catch (Exception ex)
      {
        this.Logger.Error(ex, ex.Message);
        return;
      }
      // An empty batch returns before any client lookup, so it cannot dispose another fixture's
      // client.
      if (((IEnumerable<IdMessageBase>) source).Count<IdMessageBase>() == 0)
        return;
      // No forceCreate: messages go out only if a client exists for this fixture. Otherwise
      // another fixture's client is disposed and nothing is sent.
      ILiveStreamClient liveStreamClient = this.GetLiveStreamClient(match.FixtureId);
      if (liveStreamClient == null)
        return;
      // The result of SendMessages is not checked here, unlike in SubmitPostGameEdits.
      liveStreamClient.SendMessages(source);
    }

    /// <summary>
    /// True while any SubmitPostGameEdits call is between its increment and its finally block.
    /// </summary>
    public bool IsSubmitPostGameEditsInProgress => Interlocked.Read(ref this._submitPostGameEditsInProgressCount) != 0L;

    /// <summary>
    /// Runs synchronously and returns an already-completed task. It blocks the caller, and holds
    /// the match lock, for up to the authentication timeout plus about 30 seconds of send attempts
    /// plus about 600 seconds of waiting for acknowledgement. Event handlers for the fixture wait
    /// on that lock meanwhile.
    /// </summary>
    public Task SubmitPostGameEdits(string fixtureId)
    {
      // An overlapping call only logs a warning and carries on.
      long readOnSubmit = Interlocked.Read(ref this._submitPostGameEditsInProgressCount);
      if (readOnSubmit != 0L)
        this.Logger.Warn("SubmitPostGameEdits method called for the Fixture {0}, but previous call(s) not finished (counter: {1}).", (object) fixtureId, (object) readOnSubmit);
      // The value after incrementing numbers this call in the log lines that follow.
      long num = Interlocked.Increment(ref this._submitPostGameEditsInProgressCount);
      try
      {
        this.Logger.Info("Submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", (object) fixtureId, (object) num);
        MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
        // Raised before the lock is taken. It reports the current sequence id with the stored
        // acknowledged id.
        this.OnLiveStreamProgressChanged(fixtureId, orCreateAggregatedValue.LastSequenceId);
        lock (orCreateAggregatedValue)
        {
          ILiveStreamClient clientWithoutResending = this.GetLiveStreamClientWithoutResending(fixtureId);
          // Takes every message after the last one the warehouse confirmed. With 130 confirmed,
          // this starts at 131.
          IdMessageBase[] actionMessagesFromSequenceId = orCreateAggregatedValue.GetActionMessagesFromSequenceId(clientWithoutResending.LastConfirmedMessageId + 1);
          // Aligns the stored acknowledged id with the client's own view before sending.
          this.StoreLiveStreamPublishStatus(fixtureId, clientWithoutResending.LastConfirmedMessageId);
          // Nothing unconfirmed: progress is reported and the call returns. The finally block
          // still decrements the counter.
          if (actionMessagesFromSequenceId.Length == 0)
          {
            this.Logger.Debug("No post-game edit messages to submit for fixture {0} (#{1}).", (object) fixtureId, (object) num);
            this.OnLiveStreamProgressChanged(fixtureId, orCreateAggregatedValue.LastSequenceId);
            return Task.CompletedTask;
          }
          this.Logger.Debug("Sending {0} message(s) for fixture {1} (#{2})...", (object) ((IEnumerable<IdMessageBase>) actionMessagesFromSequenceId).Count<IdMessageBase>(), (object) fixtureId, (object) num);
          // The id of the last message in the batch is the target the acknowledgement wait checks
          // against.
          int messageId = actionMessagesFromSequenceId[((IEnumerable<IdMessageBase>) actionMessagesFromSequenceId).Count<IdMessageBase>() - 1].MessageId;
          // Up to 30 send attempts, each after a one-second delay, so even the first attempt waits
          // a second. If SendMessages keeps returning false, the loop ends after about 30 seconds
          // and the code below throws.
          int num1 = 30;
          bool flag;
          do
          {
            --num1;
            Task.Delay(1.Seconds()).Wait();
            flag = clientWithoutResending.SendMessages(actionMessagesFromSequenceId);
          }
          while (!flag && num1 > 0);
          if (!flag)
            throw new TimeoutException("Messages weren`t added to sending queue for " + fixtureId + ".");
          this.Logger.Debug("Waiting for the messages to be acknowledged... [Fixture {0} (#{1})]", (object) fixtureId, (object) num);
          // Start time for the elapsed figure reported if the wait runs out.
          DateTimeOffset utcNow = this._timeProvider.GetUtcNow();
          // Up to 600 one-second polls, roughly ten minutes, waiting for the client to confirm the
          // batch's last id.
          int num2 = 600;
          bool flag1;
          do
          {
            --num2;
            Task.Delay(1.Seconds()).Wait();
            // Any confirmed id at or past the batch's last id counts as fully acknowledged.
            flag1 = clientWithoutResending.LastConfirmedMessageId >= messageId;
          }
          while (!flag1 && num2 > 0);
          if (flag1)
          {
            this.Logger.Debug("All messages acknowledged. [Fixture {0} (#{1})]", (object) fixtureId, (object) num);
          }
          else
          {
            // The elapsed time comes from the time provider, so a test clock controls the reported
            // figure.
            TimeSpan timeSpan = this._timeProvider.GetUtcNow() - utcNow;
            throw new TimeoutException($"Acknowledgement didn't not received for all {((IEnumerable<IdMessageBase>) actionMessagesFromSequenceId).Count<IdMessageBase>()} sent message(s) in {timeSpan.TotalSeconds} s");
          }
        }
      }
      finally
      {
        // Runs on success, early return and every exception, so the in-progress counter always
        // returns to its earlier value.
        this.Logger.Info("Finished submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", (object) fixtureId, (object) num);
        Interlocked.Decrement(ref this._submitPostGameEditsInProgressCount);
      }
      return Task.CompletedTask;
    }

    /// <summary>
    /// Sleeps before each check, so even an already authenticated client costs one interval. With a
    /// 10-second timeout and a 1-second interval it checks up to 10 times. With 2.5 seconds it
    /// checks at most 3 times, because the loop runs while the accumulated time is below the
    /// timeout.
    /// </summary>
    private bool WaitForAuthentication(
      ILiveStreamClient client,
      TimeSpan time,
      int refreshIntervalSeconds = 1)
    {
      for (TimeSpan timeSpan = TimeSpan.Zero; timeSpan < time; timeSpan = timeSpan.Add(refreshIntervalSeconds.Seconds()))
      {
        Task.Delay(refreshIntervalSeconds.Seconds()).Wait();
        if (client.Authenticated)
          return true;
      }
      // The caller fails the submit on false.
      this.Logger.Error($"Could not connect to warehouse in {time.TotalSeconds} seconds.");
      return false;
    }

    /// <summary>
    /// Answers the warehouse's request to resend from a given id. The work runs under the match
    /// lock so the history cannot change while it is read.
    /// </summary>
    private void LiveStreamClientMessageResendingRequested(
      object sender,
      FixtureMessageEventArgs e)
    {
      MatchValue orCreateAggregatedValue = this.GetOrCreateAggregatedValue(e.FixtureId);
      lock (orCreateAggregatedValue)
      {
        // With publishing off the request is only logged, and the stored status stays as it was.
        if (!this.IsPublishEnabled(e.FixtureId))
        {
          this.Logger.Debug("Cannot resend messages to LiveStream.");
        }
        else
        {
          // A requested id more than one past the local last sequence id means the warehouse holds
          // messages this history lacks. With LastSequenceId 40, a request for 41 is replayed and
          // a request for 42 stops the connection.
          if (e.MessageId > orCreateAggregatedValue.LastSequenceId + 1)
          {
            this.Logger.Warn("Game appears to be already scouted on another computer. Webcast connection not available. Fixture ID: {0}", (object) e.FixtureId);
            // Waits synchronously for the stop while holding the match lock. The client is then
            // disposed so nothing else is sent for this fixture.
            this._liveStreamConnection.StopAsync(true, "This game is already scouted on another computer. Webcast connection not available.").Wait();
            this.DisposeLiveStreamClient();
          }
          else
          {
            // The id before the request becomes the stored acknowledged id, and everything from
            // the requested id is sent again.
            this.StoreLiveStreamPublishStatus(e.FixtureId, e.MessageId - 1);
            this.PublishMessagesToLiveStream(orCreateAggregatedValue, (IEnumerable<IdMessageBase>) orCreateAggregatedValue.GetActionMessagesFromSequenceId(e.MessageId));
          }
        }
      }
    }

    /// <summary>
    /// Records the status on the fixture's MatchValue, then raises the controller event, which
    /// carries no fixture id.
    /// </summary>
    private void LiveStreamClientConnecting(object sender, EventArgs e)
    {
      this.SetLiveStreamStatus(((ILiveStreamClient) sender).FixtureId, LiveStreamStatus.Connecting);
      EventHandler<LiveStreamStatusChangedEventArgs> streamStatusChanged = this.LiveStreamStatusChanged;
      if (streamStatusChanged == null)
        return;
      streamStatusChanged((object) this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connecting, (string) null));
    }

    private void LiveStreamClientDisconnected(object sender, DisconnectEventArgs e)
    {
      // An error disconnect is reported as ConnectionFailure, and any other as Disconnected; the
      // client's message is passed through.
      LiveStreamStatus status = e.IsError ? LiveStreamStatus.ConnectionFailure : LiveStreamStatus.Disconnected;
      this.SetLiveStreamStatus(((ILiveStreamClient) sender).FixtureId, status);
      EventHandler<LiveStreamStatusChangedEventArgs> streamStatusChanged = this.LiveStreamStatusChanged;
      if (streamStatusChanged == null)
        return;
      streamStatusChanged((object) this, new LiveStreamStatusChangedEventArgs(status, e.Message));
    }

    private void LiveStreamClientConnected(object sender, EventArgs e)
    {
      this.SetLiveStreamStatus(((ILiveStreamClient) sender).FixtureId, LiveStreamStatus.Connected);
      EventHandler<LiveStreamStatusChangedEventArgs> streamStatusChanged = this.LiveStreamStatusChanged;
      if (streamStatusChanged == null)
        return;
      streamStatusChanged((object) this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connected, (string) null));
    }

    /// <summary>
    /// Creates the MatchValue if it is missing and sets the status without taking the match lock.
    /// </summary>
    private void SetLiveStreamStatus(string fixtureId, LiveStreamStatus status) => this.GetOrCreateAggregatedValue(fixtureId).LiveStreamStatus = new LiveStreamStatus?(status);

    /// <summary>
    /// The stored status can outlive a disposed client. Connected therefore counts only when the
    /// current client is for this fixture.
    /// </summary>
    public bool IsConnected(string fixtureId)
    {
      if (this._liveStreamClient != null && this._liveStreamClient.FixtureId == fixtureId)
      {
        LiveStreamStatus? liveStreamStatus = this.GetOrCreateAggregatedValue(fixtureId).LiveStreamStatus;
        LiveStreamStatus statusToCheck = LiveStreamStatus.Connected;
        return liveStreamStatus.GetValueOrDefault() == statusToCheck & liveStreamStatus.HasValue;
      }
      return false;
    }

    /// <summary>
    /// Connects eagerly with resending bound, the same as a publish start, but skips the
    /// finalized-and-acknowledged check.
    /// </summary>
    public void Connect(string fixtureId) => this.LaunchLiveStreamClient(fixtureId);

    public void Disconnect(string fixtureId)
    {
      // The local holds the client being disconnected, and the continuation compares the field
      // against it.
      var client = this._liveStreamClient;
      if (client == null || !(client.FixtureId == fixtureId))
        return;
      // The client is disposed in a continuation after the disconnect task ends, whether it
      // faulted or not, unless another client has replaced it by then. This call returns before
      // that happens. A client for another fixture is left alone.
      client.Disconnect().ContinueWith((Action<Task>) (_ =>
      {
        if (this._liveStreamClient == client)
          this.DisposeLiveStreamClient();
      }));
    }

    /// <summary>
    /// Sets the new port and disconnects the shared connection. It neither restarts the connection
    /// nor replaces the current client.
    /// </summary>
    public void ChangePort(int portNumber)
    {
      this._liveStreamConnection.PortNumber = portNumber;
      this._liveStreamConnection.Disconnect(false, (string) null);
    }

    /// <summary>
    /// Without forceCreate this returns null when no client exists for the fixture. Like any
    /// lookup, it disposes a client bound to a different fixture.
    /// </summary>
    public LiveStreamProgress GetPublishProgress(string fixtureId)
    {
      ILiveStreamClient liveStreamClient = this.GetLiveStreamClient(fixtureId);
      return liveStreamClient != null ? new LiveStreamProgress(liveStreamClient.LastSentMessageId, liveStreamClient.LastConfirmedMessageId) : (LiveStreamProgress) null;
    }

    /// <summary>
    /// Removes the publish notification handlers and disposes any current client directly. Its
    /// callbacks are not detached and the field is not cleared.
    /// </summary>
    public void Dispose()
    {
      this._liveStreamPublishStateService.LiveStreamPublishStarted -= new EventHandler<LiveStreamPublishStateEventArgs>(this.PublishStatusStarted);
      this._liveStreamPublishStateService.LiveStreamPublishStopped -= new EventHandler<LiveStreamPublishStateEventArgs>(this.PublishStatusStopped);
      this._liveStreamClient?.Dispose();
    }
  }
}
