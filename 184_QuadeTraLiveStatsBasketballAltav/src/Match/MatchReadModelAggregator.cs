/*
 * Keeps a live read model of each basketball fixture by applying event-stream events to a
 * per-fixture MatchValue and re-broadcasting the resulting changes as .NET events. The constructor
 * maps every handled event DTO type to a handler through the base Dispatcher. Most handlers go
 * through OnInGameAction, which attaches an EventsProxy to the match, runs one mutation, tidies
 * the and-one situation and then detaches the proxy. The proxy tags each notification with the
 * event's correlation id and fixture id, and stays silent while the match is rebootstrapping. Get
 * builds a MatchViewModel from the match plus local game data, licensing and power-supply status,
 * and the same local setup data is reapplied after a rebootstrap.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;

using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
	/// <summary>
	/// One aggregator serves all fixtures. Every handler and query finds its MatchValue through
	/// GetOrCreateAggregatedValue, keyed by the fixture id from the event or the caller. Change
	/// notifications from a MatchValue reach subscribers only through the events declared below.
	/// </summary>
	public class MatchReadModelAggregator : AltavelReadModelAggregator<MatchValue>
	{
		/// <summary>
		/// Supplies the local game record (setup data, UI names format, remote-game flag and lock
		/// key), fixture print settings, the original fixture id and the active license details.
		/// </summary>
		private readonly IGameDataManager gameDataManager;
		/// <summary>
		/// Used only as the argument to GetActiveLicenseDetails when Get decides whether post-game
		/// edits are allowed.
		/// </summary>
		private readonly ILicensingClient licenseClient;
		/// <summary>
		/// Used only in Get, to build the webcast URL for non-test games from the match's league
		/// abbreviation and data-warehouse match id.
		/// </summary>
		private readonly LiveStatsWebcastUrlFormatter webcastUrlFormatter;
		/// <summary>
		/// These events are raised synchronously by the private Raise helpers at the end of the
		/// class, on whatever thread is applying the event. Each args object carries the
		/// correlation id of the event that caused the change and the fixture id.
		/// </summary>
		public event EventHandler<ActionContainerAddedEventArgs> GameActionAdded;
		public event EventHandler<ActionContainerUpdatedEventArgs> GameActionUpdated;
		public event EventHandler<ActionContainerInsertedEventArgs> GameActionInserted;
		public event EventHandler<ActionContainerRemovedEventArgs> GameActionRemoved;
		public event EventHandler<ScoreBoardsUpdatedEventArgs> ScoreBoardsUpdated;
		public event EventHandler<GameClockUpdatedEventArgs> GameClockUpdated;
		public event EventHandler<PlayersUpdatedEventArgs> PlayersUpdated;
		public event EventHandler<MatchStateChangedEventArgs> MatchStateChanged;
		public event EventHandler<GameMessageChangedEventArgs> GameMessageChanged;
		public event EventHandler<CurentPeriodShotMarkersUpdatedEventArgs> ShotMarkersForCurrentPeriodUpdated;
		public event EventHandler<AndOneSituationChangedEventArgs> AndOneSituationChanged;
		public event EventHandler<ScoreStatusChangedEventArgs> ScoreStatusChanged;
		public event EventHandler<MatchSheduledDateChangedEventArgs> ScheduledDateChanged;
		public event EventHandler<MatchSpectatorsCountChangedEventArgs> SpectatorsCountChanged;
		public event EventHandler<ContainersReorderRequestEventArgs> ContainersReorderRequest;
		/// <summary>
		/// May be null. In that case Get leaves PowerSupplyStatus as ConstructViewModel produced
		/// it.
		/// </summary>
		public IPowerSupplyStatusProvider PowerSupplyStatusProvider { get; }

		/// <summary>
		/// Registers one handler for each event DTO type. The many ApplyEvent overloads are told
		/// apart by the generic argument of each Register call: C# picks the overload whose
		/// parameter type matches, so adding a new event type needs both a Register line and a
		/// matching handler overload.
		/// </summary>
		public MatchReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber,
										IPowerSupplyStatusProvider powerSupplyStatusProvider,
										IGameDataManager gameDataManager,
										ILicensingClient licenseClient,
										LiveStatsWebcastUrlFormatter webcastUrlFormatter)
			: base(eventStreamSubscriber)
		{
			this.gameDataManager = gameDataManager;
			this.licenseClient = licenseClient;
			this.webcastUrlFormatter = webcastUrlFormatter;

			PowerSupplyStatusProvider = powerSupplyStatusProvider;
			// Setup events: game details, team info, rosters, bench and shooting sides, rules, and
			// clearing a fixture.
			Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGameInformationUpdated);
			Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamInfoUpdated);
			Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnPlayersUpdated);
			Dispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, OnTeamBenchLocationUpdated);
			Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, OnTeamShootingDirectionUpdated);
			Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameRulesUpdated);
			Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);

			// Lifecycle, period and clock events. Five of them become a plain MatchStateDto change
			// through UpdateMatchState, and the rest call dedicated MatchValue methods.
			Dispatcher.Register<PregameStartedEventDto>(this, OnPregameStarted);
			Dispatcher.Register<MatchDelayedEventDto>(this, OnMatchDelayed);
			Dispatcher.Register<MatchDelayCanceledEventDto>(this, OnMatchDelayCanceled);
			Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted);
			Dispatcher.Register<MatchInterruptedEventDto>(this, OnMatchInterrupted);
			Dispatcher.Register<MatchCancelledEventDto>(this, OnMatchCancelled);
			Dispatcher.Register<MatchFinishedEventDto>(this, OnMatchFinished);
			Dispatcher.Register<MatchCompletedEventDto>(this, OnMatchCompleted);
			Dispatcher.Register<PeriodSetupEventDto>(this, OnPeriodSetup);
			Dispatcher.Register<PeriodStartedEventDto>(this, OnPeriodStarted);
			Dispatcher.Register<PeriodFinishedEventDto>(this, OnPeriodFinished);
			Dispatcher.Register<PeriodConfirmedEventDto>(this, OnPeriodConfirmed);
			Dispatcher.Register<ClockStartedEventDto>(this, OnClockStarted);
			Dispatcher.Register<ClockStoppedEventDto>(this, OnClockStopped);
			Dispatcher.Register<ClockAdjustedEventDto>(this, OnClockAdjusted);
			// Game-action events. Each DTO type maps to its own ApplyEvent overload, which copies
			// the DTO's fields into one MatchValue call.
			Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
			Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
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
			// Events that change existing actions or match-wide counters rather than registering
			// new actions.
			Dispatcher.Register<GameActionRemovedEventDto>(this, OnGameActionRemoved);
			Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, OnGameActionFieldLocationModified);
			Dispatcher.Register<GameActionTimeModifiedEventDto>(this, OnGameActionOccurrenceMomentModified);
			Dispatcher.Register<GameActionsFlagsModifiedEventDto>(this, OnEventsFlagsModified);
			Dispatcher.Register<BallPossessionChangedEventDto>(this, OnBallPossessionChanged);
			Dispatcher.Register<PossessionArrowChangedEventDto>(this, OnPossessionArrowChanged);
			Dispatcher.Register<AvailableTimeoutsCountChangedEventDto>(this, OnTimeOutsCountChanged);
			Dispatcher.Register<StartingFiveUpdatedEventDto>(this, OnStartingFiveUpdated);
			Dispatcher.Register<StartingFiveEditedEventDto>(this, OnStartingFiveEdited);
			Dispatcher.Register<LicenseOptionsSetEventDto>(this, OnLicenseOptionsSet);
			Dispatcher.Register<ScoreStatusChangedEventDto>(this, OnScoreStatusChanged);
			Dispatcher.Register<GameActionsMovedEventDto>(this, OnGameActionsMoved);
		}

		/// <summary>
		/// Replaces the general game details on the match with the ones carried by the event.
		/// </summary>
		private void OnGameInformationUpdated(GeneralGameDetailsUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetGeneralGameInfo(@event.GameDetails));
		}

		/// <summary>
		/// Calls Clear directly instead of going through OnInGameAction, so no EventsProxy is
		/// attached by this handler and the and-one cleanup is not run.
		/// </summary>
		private void OnFixtureCleared(FixtureClearedEventDto @event)
		{
			GetOrCreateAggregatedValue(@event.FixtureId).Clear();
		}

		/// <summary>
		/// Applied directly to the match, like OnFixtureCleared. No correlation context is attached
		/// for the duration of the call.
		/// </summary>
		private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event)
		{
			GetOrCreateAggregatedValue(@event.FixtureId)
				.SetLicenseOptions(@event.Options);
		}

		/// <summary>
		/// Moves the listed actions so they follow TargetEventIdToInsertAfter. The MovedByUser flag
		/// is passed through for MatchValue to use.
		/// </summary>
		private void OnGameActionsMoved(GameActionsMovedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.MoveGameActions(@event.TargetEventIdToInsertAfter, @event.GameEventIds, @event.MovedByUser));
		}

		/// <summary>
		/// Score status changes reach subscribers through the proxy's RaiseScoreStatusChanged if
		/// MatchValue raises it during SetScoreStatus.
		/// </summary>
		private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetScoreStatus(@event.Status));
		}

		/// <summary>
		/// Pregame start is a pure state change, stamped with the event's UTC time.
		/// </summary>
		private void OnPregameStarted(PregameStartedEventDto @event)
		{
			UpdateMatchState(@event.CorrelationId, @event.FixtureId, MatchStateDto.PreGame, @event.UtcEventTime);
		}

		/// <summary>
		/// A delay does not go through UpdateMatchState. DelayMatch receives the delay and its
		/// reason and decides the resulting state itself.
		/// </summary>
		private void OnMatchDelayed(MatchDelayedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.DelayMatch(@event.Delay, @event.DelayReason));
		}

		private void OnMatchDelayCanceled(MatchDelayCanceledEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.CancelDelayMatch());
		}

		/// <summary>
		/// Match start maps to MatchStateDto.InGame.
		/// </summary>
		private void OnMatchStarted(MatchStartedEventDto @event)
		{
			UpdateMatchState(@event.CorrelationId, @event.FixtureId, MatchStateDto.InGame, @event.UtcEventTime);
		}

		/// <summary>
		/// An interruption is handled by InterruptMatch with only the reason, not by an explicit
		/// MatchStateDto passed from here.
		/// </summary>
		private void OnMatchInterrupted(MatchInterruptedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.InterruptMatch(@event.InterruptionReason));
		}

		private void OnMatchCancelled(MatchCancelledEventDto @event)
		{
			UpdateMatchState(@event.CorrelationId, @event.FixtureId, MatchStateDto.Cancelled, @event.UtcEventTime);
		}

		private void OnMatchFinished(MatchFinishedEventDto @event)
		{
			UpdateMatchState(@event.CorrelationId, @event.FixtureId, MatchStateDto.Finished, @event.UtcEventTime);
		}

		private void OnMatchCompleted(MatchCompletedEventDto @event)
		{
			UpdateMatchState(@event.CorrelationId, @event.FixtureId, MatchStateDto.Completed, @event.UtcEventTime);
		}

		/// <summary>
		/// Shared by the pregame, started, cancelled, finished and completed handlers. Each passes
		/// a fixed MatchStateDto and the event's UTC time, so the target state comes from the event
		/// type alone, never from the event's contents.
		/// </summary>
		private void UpdateMatchState(System.Guid correlationId, string fixtureId, MatchStateDto state, DateTime timeStampUtc)
		{
			OnInGameAction(correlationId, fixtureId, match => match.SetMatchState(state, timeStampUtc));
		}

		/// <summary>
		/// Both teams are updated inside one OnInGameAction call, Team1 first, so a single proxy
		/// covers both updates and the and-one check runs once after both.
		/// </summary>
		private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match =>
				{
					match.UpdateStartingFive(TeamIdDto.Team1, @event.Team1StartingFive);
					match.UpdateStartingFive(TeamIdDto.Team2, @event.Team2StartingFive);
				});
		}

		/// <summary>
		/// Same two-team pattern as OnStartingFiveUpdated, but through EditStartingFive.
		/// </summary>
		private void OnStartingFiveEdited(StartingFiveEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match =>
			{
				match.EditStartingFive(TeamIdDto.Team1, @event.Team1StartingFive);
				match.EditStartingFive(TeamIdDto.Team2, @event.Team2StartingFive);
			});
		}

		/// <summary>
		/// Builds a fresh view model on every call, for use by the hub. Match state is read under
		/// the lock, and the service-backed fields are layered on top afterwards. Order matters:
		/// ConstructViewModel must run before the fields below are overwritten, because it produces
		/// the object they are written into.
		/// </summary>
		public MatchViewModel Get(string fixtureId)
		{
			var matchValue = GetOrCreateAggregatedValue(fixtureId);

			// Called before the lock below is taken, so this wait never happens while the match
			// lock is held.
			matchValue.WaitUntilBootsrapCompleted();

			// The read-only setup data from local storage is applied again on every call, before
			// the view model is built. The view model therefore includes that data even if no
			// setup event has been replayed yet. Both run under the match lock, as events for the
			// fixture change the match while it is read.
			MatchViewModel viewModel;
			lock (matchValue)
			{
				ApplyReadOnlyDataFromLocalStorage(matchValue);

				viewModel = matchValue.ConstructViewModel();
			}

			// The original fixture id is looked up in game data for every call rather than stored
			// on the match.
			viewModel.OriginalFixtureId = this.gameDataManager.GetOriginalFixtureId(fixtureId);
			// Reset first so that every path except the Completed, non-test branch below returns
			// false.
			viewModel.AllowPostGameEdits = false;
			// Test games get an empty URL. Any other game gets a URL built from two MatchValue
			// properties, read after the lock has been released.
			viewModel.WebcastUrl = viewModel.IsTestGame ?
				string.Empty : this.webcastUrlFormatter.FormatWebcastUrl(matchValue.LeagueAbbreviation, matchValue.DwhMatchId);

			// When no print settings exist, ReportsNamesFormat keeps whatever ConstructViewModel
			// set. Otherwise the stored names format is converted to the data-contract enum.
			var reportSetting = gameDataManager.GetFixturePrintSettings(fixtureId);
			if (reportSetting != null)
				viewModel.ReportsNamesFormat = reportSetting.NamesFormat.ConvertTo<DataContracts.NamesFormat>();
			
			// The same local game record is reused below for the post-game-edit check. When it is
			// null, DisplayNamesFormat is left unchanged and post-game edits stay false.
			var game = gameDataManager.GetGame(fixtureId);
			if (game != null)
				viewModel.DisplayNamesFormat = game.UiNamesFormat;

			// Post-game edits need two gates. First the active license must allow them, then the
			// game must be a remote game with a lock key. For example, a licensed local game
			// yields false, and a licensed remote game whose RemoteGameLockKey is null also yields
			// false.
			if (viewModel.State == MatchStateDto.Completed && !viewModel.IsTestGame)
			{
				viewModel.AllowPostGameEdits = this.gameDataManager.GetActiveLicenseDetails(licenseClient).LicenseOptions
						.AllowPostGameEdits;
				if (viewModel.AllowPostGameEdits)
				{
					viewModel.AllowPostGameEdits = (game != null && game.IsRemoteGame && game.RemoteGameLockKey != null);
				}
			}

			// Wraps the provider's current status in a new view model on each call, so the value
			// reflects the moment Get runs.
			if (PowerSupplyStatusProvider != null)
			{
				viewModel.PowerSupplyStatus = new PowerSupplyStatusViewModel(PowerSupplyStatusProvider.Status);
			}
			
			return viewModel;
		}

		/// <summary>
		/// The query methods below all delegate to the fixture's MatchValue with the same
		/// arguments. Unlike Get, they neither wait for the bootstrap nor take the match lock here.
		/// </summary>
		public FreeThrowSuggestionModel GetFreeThrowSuggestions(string fixtureId, int foulId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetFreeThrowSuggestions(foulId);
		}

		public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(string fixtureId, int foulId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetDetailedFreeThrowSuggestions(foulId);
		}

		/// <summary>
		/// The players-on-court aggregator is supplied by the caller and handed to MatchValue,
		/// which uses it to work out placements for the given action.
		/// </summary>
		public PlayerPlacementViewModel GetPlayerPlacements(string fixtureId, int gameActionId,
			PlayersOnCourtReadModelAggregator playerOnCourtAggregator)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetPlayerPlacements(gameActionId, playerOnCourtAggregator);
		}

		public ActionContainerViewModel FindActionContainer(string fixtureId, int actionId)
		{
			return GetOrCreateAggregatedValue(fixtureId).FindGameActionContainer(actionId);
		}

		/// <summary>
		/// Null is a valid result and is passed through unchanged from the match.
		/// </summary>
		public Guid? GetLastFreeThrowContainerSetId(string fixtureId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetLastFreeThrowContainerSetId();
		}

		/// <summary>
		/// Returns one primary game-action id per requested container, as MatchValue resolves them.
		/// </summary>
		public int[] GetPrimaryGameActionIdsByContainers(string fixtureId, int[] containerIds)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetPrimaryGameActionIdsByContainers(containerIds);
		}

		public int GetLastPrimaryAction(string fixtureId, int containerId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetLastPrimaryAction(containerId);
		}

		/// <summary>
		/// Rules are applied directly to the match, outside OnInGameAction.
		/// </summary>
		private void OnGameRulesUpdated(GameRulesUpdatedEventDto @event)
		{
			GetOrCreateAggregatedValue(@event.FixtureId).UpdateGameRules(@event.GameRules);
		}

		/// <summary>
		/// Both teams' shooting directions arrive in one event and are set in one call.
		/// </summary>
		private void OnTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.SetShootingDirection(@event.Team1ShootingDirection, @event.Team2ShootingDirection));
		}

		/// <summary>
		/// The possession change carries its game time, so MatchValue can tie it to a moment on the
		/// game clock.
		/// </summary>
		private void OnBallPossessionChanged(BallPossessionChangedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetBallPossession(@event.GameTime, @event.BallPossession));
		}

		private void OnPossessionArrowChanged(PossessionArrowChangedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetPossessionArrow(@event.PossessionArrow));
		}

		/// <summary>
		/// Applied directly on the match, Team1 then Team2, outside OnInGameAction.
		/// OnTeamInfoUpdated uses the same UpdateTeamInfo, but inside OnInGameAction.
		/// </summary>
		private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEventDto @event)
		{
			var matchValue = GetOrCreateAggregatedValue(@event.FixtureId);

			matchValue.UpdateTeamInfo(TeamIdDto.Team1, team => team.BenchLocation = @event.Team1BenchLocation);
			matchValue.UpdateTeamInfo(TeamIdDto.Team2, team => team.BenchLocation = @event.Team2BenchLocation);
		}

		/// <summary>
		/// Both teams' remaining timeout counts arrive and are set together.
		/// </summary>
		private void OnTimeOutsCountChanged(AvailableTimeoutsCountChangedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match =>
					match.UpdateAvailableTimeOutsCount(@event.Team1TimeoutsCount, @event.Team2TimeoutsCount));
		}

		/// <summary>
		/// Copies exactly four fields from the event onto the team. The event's color values go
		/// into the HexCode properties as they are, without conversion.
		/// </summary>
		private void OnTeamInfoUpdated(TeamGeneralInfoUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.UpdateTeamInfo(@event.TeamId, team =>
			{
				team.Name = @event.TeamInfo.Name;
				team.NameInternational = @event.TeamInfo.NameInternational;
				team.PrimaryColorHexCode = @event.TeamInfo.PrimaryColor;
				team.SecondaryColorHexCode = @event.TeamInfo.SecondaryColor;
			}));
		}

		/// <summary>
		/// Replaces the roster of the one team named by the event.
		/// </summary>
		private void OnPlayersUpdated(TeamPlayersUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetPlayers(@event.TeamId, @event.Players));
		}

		/// <summary>
		/// Receives the period description and the UTC event time. Starting, finishing and
		/// confirming the period are separate events below.
		/// </summary>
		private void OnPeriodSetup(PeriodSetupEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.SetupPeriod(@event.Period, @event.UtcEventTime));
		}

		private void OnPeriodFinished(PeriodFinishedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.FinishCurrentPeriod(@event.UtcEventTime));
		}

		private void OnPeriodStarted(PeriodStartedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.StartPeriod(@event.UtcEventTime));
		}

		private void OnPeriodConfirmed(PeriodConfirmedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.ConfirmCurrentPeriod(@event.UtcEventTime));
		}

		/// <summary>
		/// All three clock handlers replace the clock through UpdateClock. An adjustment supplies
		/// the state after the change, while start and stop supply the state at that moment.
		/// </summary>
		private void OnClockAdjusted(ClockAdjustedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.UpdateClock(@event.ClockStateAfterAdjustment));
		}

		private void OnClockStopped(ClockStoppedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.UpdateClock(@event.ClockState));
		}

		private void OnClockStarted(ClockStartedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.UpdateClock(@event.ClockState));
		}

		/// <summary>
		/// Removes by game-action id. MatchValue decides which action container changes and what
		/// gets raised as a result.
		/// </summary>
		private void OnGameActionRemoved(GameActionRemovedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.RemoveGameAction(@event.GameActionId));
		}

		/// <summary>
		/// Every ApplyEvent overload follows the same pattern. Registered events call Add…,
		/// Inserted events call Insert… with a Position first, and Edited events call Edit…,
		/// passing the DTO fields in the order the MatchValue method declares. An assist is linked
		/// to its shot through ShotId.
		/// </summary>
		private void ApplyEvent(AssistRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.AddAssist(@event.GameActionId, @event.ShotId, @event.PlayerId));
		}

		private void ApplyEvent(AssistEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.EditAssist(@event.GameActionId, @event.PlayerId));
		}

		/// <summary>
		/// A block is linked to the blocked field goal through FieldGoalId.
		/// </summary>
		private void ApplyEvent(BlockRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.AddBlock(@event.GameActionId, @event.FieldGoalId, @event.PlayerId));
		}

		private void ApplyEvent(BlockEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.EditBlock(@event.GameActionId, @event.PlayerId));
		}

		/// <summary>
		/// Only this foul handler converts FoulType to FoulSubtype with ConvertTo. The assign,
		/// insert and edit handlers pass the DTO's FoulType through unconverted.
		/// </summary>
		private void ApplyEvent(FoulRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddFoul(@event.GameActionId, @event.GameTime, @event.TeamId, @event.FoulType.ConvertTo<FoulSubtype>(), @event.Location));
		}

		/// <summary>
		/// Assigns the shooter-side player to an already registered foul. The foul itself was added
		/// earlier by the registered event.
		/// </summary>
		private void ApplyEvent(FoulAllocatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.AllocateFoul(@event.GameActionId, @event.PlayerId));
		}

		private void ApplyEvent(FoulTypeAssignedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.AssignFoulType(@event.GameActionId, @event.FoulType));
		}

		/// <summary>
		/// Links the turnover action to the offensive foul given by FoulId.
		/// </summary>
		private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.RegisterOffensiveFoulTurnover(@event.GameActionId, @event.FoulId));
		}

		/// <summary>
		/// RaisedByFreeThrowEdit is passed through so that MatchValue can tell an award caused by
		/// editing a free throw apart from a direct one.
		/// </summary>
		private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue =>
				matchValue.AwardFoulWithFreeThrows(@event.GameActionId, @event.FreeThrowCount, @event.RaisedByFreeThrowEdit));
		}

		/// <summary>
		/// An insert carries the player, type and awarded free throws all at once, whereas
		/// registration spreads them over several events.
		/// </summary>
		private void ApplyEvent(FoulInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.InsertFoul(@event.Position,
				@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount));
		}

		private void ApplyEvent(FoulEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
				matchValue.EditFoul(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount)
				);
		}

		/// <summary>
		/// The fouled player is recorded as its own action, tied to the foul by FoulId.
		/// </summary>
		private void ApplyEvent(FoulOnRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue =>
				matchValue.AddFoulOn(@event.GameActionId, @event.FoulId, @event.PlayerId));
		}

		private void ApplyEvent(FoulOnEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue =>
				matchValue.EditFoulOn(@event.GameActionId, @event.PlayerId));
		}

		/// <summary>
		/// ShotSequenceNo and SequenceLength place this shot within its series, for example 2 of 3.
		/// SetId is passed through, and GetLastFreeThrowContainerSetId later reads a set id back
		/// from the match.
		/// </summary>
		private void ApplyEvent(FreeThrowRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddFreeThrow(@event.GameActionId, @event.FoulId, @event.GameTime, @event.ShotSequenceNo, @event.SequenceLength,
					@event.TeamId, @event.PlayerId, @event.Succeeded, @event.IsFastBreak, @event.SetId));
		}

		private void ApplyEvent(FreeThrowInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.InsertFreeThrow(@event.Position,
				@event.GameActionId, @event.GameTime, @event.FoulId, @event.ShotSequenceNo, @event.SequenceLength, @event.TeamId, @event.PlayerId,
				@event.Succeeded, @event.IsFastBreak, @event.SetId));
		}

		/// <summary>
		/// EditFreeThrow receives neither ShotSequenceNo nor SetId, only the fields an edit can
		/// carry.
		/// </summary>
		private void ApplyEvent(FreeThrowEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.EditFreeThrow(@event.GameActionId, @event.GameTime, @event.FoulId, @event.SequenceLength, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.IsFastBreak));
		}

		/// <summary>
		/// Changes only whether the free throw succeeded. Every other field of the action is left
		/// to MatchValue.
		/// </summary>
		private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
				matchValue.UpdateFreeThrowResult(@event.GameActionId, @event.Succeeded)
				);
		}

		/// <summary>
		/// Records which player from each team was chosen for the jump ball before the jump ball
		/// action itself is registered.
		/// </summary>
		private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.UpdatePlayersSelectedForJumpBall(@event.Team1PlayerId, @event.Team2PlayerId));
		}

		private void ApplyEvent(JumpBallRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddJumpBall(@event.GameActionId, @event.GameTime));
		}

		/// <summary>
		/// Passes the ids of the won and lost actions together with the winning team.
		/// </summary>
		private void ApplyEvent(JumpBallRecoveredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.RecoverJumpball(@event.GameActionId, @event.GameTime, @event.JumpBallWonId, @event.JumpBallLostId, @event.WinnerTeamId));
		}

		private void ApplyEvent(JumpBallEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.EditJumpBall(@event.GameActionId, @event.Team1PlayerId, @event.Team2PlayerId, @event.WinnerTeamId));
		}

		/// <summary>
		/// PlayerRequest is passed on registration only. The edit handler below sends just the time
		/// and the reason.
		/// </summary>
		private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddJumpBallSituation(@event.GameActionId, @event.GameTime, @event.Reason, @event.PlayerRequest));
		}

		private void ApplyEvent(JumpBallSituationEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue =>
				matchValue.EditJumpBallSituation(@event.GameActionId, @event.GameTime, @event.Reason));
		}

		/// <summary>
		/// A rebound is linked to the missed shot through ShotId.
		/// </summary>
		private void ApplyEvent(ReboundRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddRebound(@event.GameActionId, @event.GameTime, @event.ShotId, @event.TeamId, @event.PlayerId));
		}

		private void ApplyEvent(ReboundEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.EditRebound(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId));
		}

		/// <summary>
		/// Substitutions are keyed by SubstitutionGroupId rather than a GameActionId, and one group
		/// holds all player swaps for a team at that moment.
		/// </summary>
		private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddSubstitution(@event.GameTime, @event.TeamId, @event.SubstitutionGroupId,
				@event.PlayerSubstitutions));
		}

		private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.InsertSubstitution(@event.Position, @event.GameTime, @event.TeamId,
				@event.SubstitutionGroupId, @event.PlayerSubstitutions));
		}

		/// <summary>
		/// A group edit arrives as three separate lists: changed swaps, new swaps, and the ids of
		/// deleted swaps.
		/// </summary>
		private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
				matchValue.EditSubstitutionGroup(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId,
				@event.ModifiedSubstitutions, @event.AddedSubstitutions, @event.DeletedSubstitutionIds));
		}

		/// <summary>
		/// Replaces a team's on-court set with the given player ids.
		/// </summary>
		private void ApplyEvent(PlayersOnCourtChangedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.ChangePlayersOnCourt(@event.TeamId, @event.PlayerOnCourtIds));
		}

		/// <summary>
		/// Registration carries no player and no shot type, only FastBreakSuggested. The player and
		/// the shot type arrive through the allocate and shot-type events handled next.
		/// </summary>
		private void ApplyEvent(FieldGoalRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
					matchValue.AddFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.Succeeded, @event.FastBreakSuggested));
		}

		private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AllocateFieldGoal(@event.GameActionId, @event.PlayerId));
		}

		/// <summary>
		/// Shot type and fast-break status are set in one call.
		/// </summary>
		private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.AssignFieldGoalShotType(@event.GameActionId, @event.ShotType, @event.IsFastBreak));
		}

		private void ApplyEvent(FieldGoalEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
				matchValue.EditFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.ShotType, @event.IsFastBreak)
				);
		}

		/// <summary>
		/// An insert carries every field at once, at the given Position.
		/// </summary>
		private void ApplyEvent(FieldGoalInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.InsertFieldGoal(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId,
					@event.Succeeded, @event.ShotType, @event.IsFastBreak));
		}

		/// <summary>
		/// Registration has no IsBloodRule or IsCallReview values. The insert and edit handlers
		/// pass both.
		/// </summary>
		private void ApplyEvent(TimeoutRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.AddTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId));
		}

		private void ApplyEvent(TimeoutInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.InsertTimeout(@event.Position, @event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview));
		}

		private void ApplyEvent(TimeoutEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.EditTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview));
		}

		/// <summary>
		/// Follows the field-goal pattern: the player and the turnover type arrive later through
		/// the allocate and type-assigned events.
		/// </summary>
		private void ApplyEvent(TurnoverRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AddTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId));
		}

		private void ApplyEvent(TurnoverAllocatedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.AllocateTurnover(@event.GameActionId, @event.PlayerId));
		}

		private void ApplyEvent(TurnoverTypeAssignedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.AssignTurnoverType(@event.GameActionId, @event.TurnoverType));
		}

		private void ApplyEvent(TurnoverInsertedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue => matchValue.InsertTurnover(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType));
		}

		private void ApplyEvent(TurnoverEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				matchValue =>
				matchValue.EditTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType)
				);
		}

		/// <summary>
		/// A steal is linked to its turnover through TurnoverId.
		/// </summary>
		private void ApplyEvent(StealRegisteredEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.AddSteal(@event.GameActionId, @event.TurnoverId, @event.PlayerId));
		}

		private void ApplyEvent(StealEditedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, matchValue => matchValue.EditSteal(@event.GameActionId, @event.PlayerId));
		}

		/// <summary>
		/// Moves an action to a new game-clock time. Any reordering of containers that follows is
		/// up to MatchValue.
		/// </summary>
		private void OnGameActionOccurrenceMomentModified(GameActionTimeModifiedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId,
				match => match.ModifyGameActionInGameTime(@event.GameActionId, @event.GameClockTime));
		}

		/// <summary>
		/// Applies a batch of flag changes to several actions in one call.
		/// </summary>
		private void OnEventsFlagsModified(GameActionsFlagsModifiedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.ModifyGameActionsFlags(@event.GameActionsWithFlagsUpdated));
		}

		private void OnGameActionFieldLocationModified(GameActionFieldLocationModifiedEventDto @event)
		{
			OnInGameAction(@event.CorrelationId, @event.FixtureId, match => match.ModifyGameActionFieldLocation(@event.GameActionId, @event.Location));
		}

		/// <summary>
		/// Wraps each match change. It attaches a proxy so that notifications raised by MatchValue
		/// during the handler carry this event's correlation id and fixture id, runs the handler,
		/// then runs the and-one cleanup with the proxy still attached, and finally detaches it.
		/// For example, a field goal with correlation C on fixture F attaches a proxy bound to (C,
		/// F), so a RaiseActionAdded from AddFieldGoal becomes GameActionAdded with C and F.
		/// </summary>
		private void OnInGameAction(Guid correlationId, string matchId, Action<MatchValue> actionHandler)
		{
			MatchValue matchValue = GetOrCreateAggregatedValue(matchId);
			// IsRebootstrapping is read once, when the proxy is built, so all notifications of one
			// event are either all sent or all suppressed.
			matchValue.Events = new EventsProxy(correlationId, matchId, matchValue.IsRebootstrapping, this);
			actionHandler(matchValue);

			// Checked after every handled event, so any event can end an and-one situation, not
			// only shot or foul events.
			if (matchValue.ShouldCleanAndOneSituation())
			{
				matchValue.CleanAndOneSituation();
			}

			// Cleared so that nothing MatchValue raises outside a handled event is routed with a
			// stale correlation id.
			matchValue.Events = null;
		}

		//
		// AFTER RESTART WE NEED TO APPLY READ ONLY DATA (THE MATCH SETUP INFORMATION)
		//
		protected override void AfterRebootstrap(string fixtureId, MatchValue aggregatedValue)
		{
			// Gives the match the same local setup data that Get applies, as soon as its replay
			// ends.
			ApplyReadOnlyDataFromLocalStorage(aggregatedValue);
		}

		/// <summary>
		/// Returns without change when no fixture is available: a non data-warehouse key, no local
		/// game record, or empty setup data. Missing match information is only logged, and the
		/// match is left as it was.
		/// </summary>
		private void ApplyReadOnlyDataFromLocalStorage(MatchValue match)
		{
			var fixture = GetFixtureFromLocalStorage(match.FixtureId);

			if (fixture == null)
				return;

			if (fixture.MatchInformation == null)
			{
				Logger.Warn("Math Information is missing in the local game data for fixture {0}", match.FixtureId);
				return;
			}

			match.ApplyReadOnlyMatchInformation(fixture.MatchInformation);
		}

		/// <summary>
		/// Returns null in three cases, each except the first logged as a warning: the key is not a
		/// data-warehouse fixture key, no local game exists, or the setup data is empty. Any
		/// exception, including one from deserialization, is logged and rethrown to Get or
		/// AfterRebootstrap.
		/// </summary>
		private Fixture GetFixtureFromLocalStorage(string fixtureId)
		{
			try
			{
				// Keys that are not data-warehouse keys return before local storage is touched at
				// all.
				if (!fixtureId.IsDwhFixtureKey())
					return null;

				var localGame = gameDataManager.GetGame(fixtureId);

				if (localGame == null)
				{
					Logger.Warn("Couldn't load data from local storeage for fixture {0}.", fixtureId);
					return null;
				}

				if (string.IsNullOrEmpty(localGame.SetupData))
				{
					Logger.Warn("Game Setup information is missing in the local game data for fixture {0}.", fixtureId);
					return null;
				}

				// The stored setup data is a serialized string, turned into a Fixture here on
				// every call.
				return GameSetupDataSerializer.Deserialize(localGame.SetupData);
			}
			catch (Exception exception)
			{
				Logger.Error(exception, "Failure loading {0} {1} from local storage.", "Fixture", fixtureId);
				// A bare throw keeps the original stack trace.
				throw;
			}
		}

		/// <summary>
		/// The Raise helpers share one pattern: the null-conditional Invoke does nothing when there
		/// are no subscribers. They are private, and the nested EventsProxy is their only caller.
		/// </summary>
		private void RaiseMatchScheduledDateChanged(Guid correlationId, string fixtureId, DateTime scheduledDate)
		{
			ScheduledDateChanged?.Invoke(this, new MatchSheduledDateChangedEventArgs(correlationId, fixtureId, scheduledDate));
		}

		private void RaiseSpectatorsCountChanged(Guid correlationId, string fixtureId, int spectatorsCount)
		{
			SpectatorsCountChanged?.Invoke(this, new MatchSpectatorsCountChangedEventArgs(correlationId, fixtureId, spectatorsCount));
		}

		private void RaiseScoreStatusChanged(Guid correlationId, string fixtureId, ScoreStatusDto status)
		{
			ScoreStatusChanged?.Invoke(this, new ScoreStatusChangedEventArgs(correlationId, fixtureId, status));
		}

		private void RaiseActionAdded(Guid correlationId, string fixtureId, ActionContainerViewModel action)
		{
			GameActionAdded?.Invoke(this, new ActionContainerAddedEventArgs(correlationId, fixtureId, action));
		}

		private void RaiseActionUpdated(Guid correlationId, string fixtureId, ActionContainerViewModel action)
		{
			GameActionUpdated?.Invoke(this, new ActionContainerUpdatedEventArgs(correlationId, fixtureId, action));
		}

		private void RaiseActionRemoved(Guid correlationId, string fixtureId, ActionContainerViewModel action)
		{
			GameActionRemoved?.Invoke(this, new ActionContainerRemovedEventArgs(correlationId, fixtureId, action));
		}

		private void RaiseActionInserted(Guid correlationId, string fixtureId, ActionContainerViewModel action, RelativePosition position)
		{
			GameActionInserted?.Invoke(this, new ActionContainerInsertedEventArgs(correlationId, fixtureId, action, position));
		}

		private void RaiseScoreBoardsChanged(Guid correlationId, string fixtureId, TeamScoreboardViewModel team1Scoreboard, TeamScoreboardViewModel team2Scoreboard)
		{
			ScoreBoardsUpdated?.Invoke(this, new ScoreBoardsUpdatedEventArgs(correlationId, fixtureId, team1Scoreboard, team2Scoreboard));
		}

		private void RaiseClockChanged(Guid correlationId, string fixtureId, GameTimeViewModel gameTime)
		{
			GameClockUpdated?.Invoke(this, new GameClockUpdatedEventArgs(correlationId, fixtureId, gameTime));
		}

		private void RaisePlayersUpdated(Guid correlationId, string fixtureId, TeamIdDto team, PlayerViewModel[] players)
		{
			PlayersUpdated?.Invoke(this, new PlayersUpdatedEventArgs(correlationId, fixtureId, team, players));
		}

		private void RaiseMatchStateChanged(Guid correlationId, string fixtureId, MatchStateDto state)
		{
			MatchStateChanged?.Invoke(this, new MatchStateChangedEventArgs(correlationId, fixtureId, state));
		}

		private void RaiseShotMarkersForCurrentPeriodUpdated(Guid correlationId, string fixtureId, ShotMarkerViewModel[] markers)
		{
			ShotMarkersForCurrentPeriodUpdated?.Invoke(this, new CurentPeriodShotMarkersUpdatedEventArgs(correlationId, fixtureId, markers));
		}

		private void RaiseAndOneSituationChanged(Guid correlationId, string fixtureId, AndOneSituationModel model)
		{
			AndOneSituationChanged?.Invoke(this, new AndOneSituationChangedEventArgs(correlationId, fixtureId, model));
		}

		private void RaiseGameMessageChanged(Guid correlationId, string fixtureId, GameMessageViewModel message)
		{
			GameMessageChanged?.Invoke(this, new GameMessageChangedEventArgs(correlationId, fixtureId, message));
		}

		private void RaiseContainersShouldBeMoved(Guid correlationId, string fixtureId, ContainerReorderInfoModel model)
		{
			ContainersReorderRequest?.Invoke(this, new ContainersReorderRequestEventArgs(correlationId, fixtureId, model));
		}

		/// <summary>
		/// Implements IMatchValueEvents for a single handled event. It is bound to that event's
		/// correlation id and fixture id, and each method forwards to the matching Raise helper
		/// only when the match was not rebootstrapping at construction. Replayed history therefore
		/// rebuilds state without re-broadcasting it.
		/// </summary>
		class EventsProxy : IMatchValueEvents
		{
			private readonly Guid correlationId;
			private readonly string matchId;
			private readonly MatchReadModelAggregator aggregator;
			/// <summary>
			/// Fixed for the proxy's lifetime, because OnInGameAction builds a new proxy for every
			/// event.
			/// </summary>
			private readonly bool isRebootsrapping;

			public EventsProxy(Guid correlationId, string matchId, bool isRebootsrapping, MatchReadModelAggregator aggregator)
			{
				this.correlationId = correlationId;
				this.matchId = matchId;
				this.isRebootsrapping = isRebootsrapping;
				this.aggregator = aggregator;
			}

			public void RaiseActionAdded(ActionContainerViewModel action)
			{
				if (!isRebootsrapping)
					aggregator.RaiseActionAdded(correlationId, matchId, action);
			}

			public void RaiseActionInserted(ActionContainerViewModel action, RelativePosition position)
			{
				if (!isRebootsrapping)
					aggregator.RaiseActionInserted(correlationId, matchId, action, position);
			}

			public void RaiseActionUpdated(ActionContainerViewModel action)
			{
				if (!isRebootsrapping)
					aggregator.RaiseActionUpdated(correlationId, matchId, action);
			}

			public void RaiseActionRemoved(ActionContainerViewModel action)
			{
				if (!isRebootsrapping)
					aggregator.RaiseActionRemoved(correlationId, matchId, action);
			}

			public void RaiseScoreBoardsChanged(TeamScoreboardViewModel team1ScoreboardViewModel, TeamScoreboardViewModel team2ScoreboardViewModel)
			{
				if (!isRebootsrapping)
					aggregator.RaiseScoreBoardsChanged(correlationId, matchId, team1ScoreboardViewModel, team2ScoreboardViewModel);
			}

			public void RaiseClockChanged(GameTimeViewModel clockValue)
			{
				if (!isRebootsrapping)
					aggregator.RaiseClockChanged(correlationId, matchId, clockValue);
			}

			public void RaisePlayersUpdated(TeamIdDto team, PlayerViewModel[] players)
			{
				if (!isRebootsrapping)
					aggregator.RaisePlayersUpdated(correlationId, matchId, team, players);
			}

			public void RaiseMatchStateChanged(MatchStateDto state)
			{
				if (!isRebootsrapping)
					aggregator.RaiseMatchStateChanged(correlationId, matchId, state);
			}

			public void RaiseShotMarkersForCurrentPeriodUpdated(ShotMarkerViewModel[] markers)
			{
				if (!isRebootsrapping)
					aggregator.RaiseShotMarkersForCurrentPeriodUpdated(correlationId, matchId, markers);
			}

			/// <summary>
			/// Forwards to the AndOneSituationChanged event.
			/// </summary>
			public void RaiseAndOneModelUpdated(AndOneSituationModel model)
			{
				if (!isRebootsrapping)
					aggregator.RaiseAndOneSituationChanged(correlationId, matchId, model);
			}

			/// <summary>
			/// Forwards to the GameMessageChanged event.
			/// </summary>
			public void RiseMatchMessageChanged(GameMessageViewModel message)
			{
				if (!isRebootsrapping)
					aggregator.RaiseGameMessageChanged(correlationId, matchId, message);
			}

			public void RaiseScoreStatusChanged(ScoreStatusDto status)
			{
				if (!isRebootsrapping)
					aggregator.RaiseScoreStatusChanged(correlationId, matchId, status);
			}

			public void RaiseMatchScheduledDateChanged(DateTime scheduledDate)
			{
				if (!isRebootsrapping)
					aggregator.RaiseMatchScheduledDateChanged(correlationId, matchId, scheduledDate);
			}

			/// <summary>
			/// Forwards to the SpectatorsCountChanged event.
			/// </summary>
			public void RaiseMatchSpectatorsCountChanged(int spectatorsCount)
			{
				if (!isRebootsrapping)
					aggregator.RaiseSpectatorsCountChanged(correlationId, matchId, spectatorsCount);
			}

			/// <summary>
			/// Forwards a reorder request to ContainersReorderRequest subscribers.
			/// </summary>
			public void RaiseContainersShouldBeMoved(ContainerReorderInfoModel model)
			{
				if (!isRebootsrapping)
					aggregator.RaiseContainersShouldBeMoved(correlationId, matchId, model);
			}
		}
	}
}
