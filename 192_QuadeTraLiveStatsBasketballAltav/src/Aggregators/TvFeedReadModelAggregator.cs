/*
 * Builds a live TV-feed read model for one basketball fixture and pushes its messages to connected
 * TCP feed clients. The constructor registers an ApplyEvent handler for each game event type with
 * the Dispatcher. Each handler routes through OnGameEvent, which refreshes the box score when
 * needed, applies the event to the aggregated value, and then sends the latest message of each
 * changed type to the clients subscribed to it. Action messages (ac) go out sequentially by
 * sequence id under actionUpdateSync, while other types resend their last cloned message. A
 * per-type subscriber table guarded by messageSubscribersSync is filled from the client manager's
 * subscribe and disconnect events, and AfterRebootstrap reloads setup data and replays state to
 * the clients already connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.TvFeed;
using ITvFeedClient = QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.ITvFeedClient;
using TvFeedClientEventArgs = QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.TvFeedClientEventArgs;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Aggregators
{

	// ReSharper disable once ClassNeverInstantiated.Global
	public class TvFeedReadModelAggregator : AltavelReadModelAggregator<TvFeedAggregatedValue>, IDisposable
	{
		/// <summary>
		/// UpdateBoxScore reads this provider and scoreProvider together and stores both results on
		/// the aggregated value in one call.
		/// </summary>
		private readonly IBoxScoreProvider boxScoreProvider;
		private readonly IScoreProvider scoreProvider;
		private readonly ICountryRegistry countryRegistry;
		/// <summary>
		/// Read in AfterRebootstrap to decide whether to start the listener, and in the
		/// license-options handler to store or check the per-fixture on/off state and port.
		/// </summary>
		private readonly ITvFeedSettingsRepository tvFeedSettingsRepository;
		private readonly ILocalGamesRepository localGamesRepository;
		private readonly ITvFeedListener tvFeedListener;
		/// <summary>
		/// Supplies the list of connected clients walked in AfterRebootstrap and raises the
		/// subscribe and disconnect events that keep messageSubscribers current.
		/// </summary>
		private readonly TvFeed.Clients.ITvFeedClientManager manager;
		/// <summary>
		/// Serialises every read and write of a client's LastActionSequenceId, whether it happens
		/// during a live broadcast or during a resend to one client.
		/// </summary>
		private readonly object actionUpdateSync = new object();
		/// <summary>
		/// Set only in AfterRebootstrap; until then a newly subscribing client is registered but
		/// nothing is resent to it.
		/// </summary>
		private string currentFixtureId;
		/// <summary>
		/// Maps each message type to the clients that asked for it. Keys are added on first
		/// subscription and never removed, and UnsubscribeAllClients only empties the sets.
		/// </summary>
		private readonly Dictionary<MessageType, HashSet<ITvFeedClient>> messageSubscribers = new Dictionary<MessageType, HashSet<ITvFeedClient>>();
		/// <summary>
		/// Guards messageSubscribers; every method that reads or changes the table takes this lock
		/// and hands out copies rather than the live sets.
		/// </summary>
		private readonly object messageSubscribersSync = new object();

		public TvFeedReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, ITvFeedListener tvFeedListener, ITvFeedSettingsRepository tvFeedSettingsRepository, TvFeed.Clients.ITvFeedClientManager manager, IBoxScoreProvider boxScoreProvider, ILocalGamesRepository localGamesRepository, IScoreProvider scoreProvider, ICountryRegistry countryRegistry) : base(eventStreamSubscriber)
		{
			this.tvFeedListener = tvFeedListener;
			this.manager = manager;
			this.boxScoreProvider = boxScoreProvider;
			this.localGamesRepository = localGamesRepository;
			this.scoreProvider = scoreProvider;
			this.countryRegistry = countryRegistry;
			this.tvFeedListener = tvFeedListener;
			this.tvFeedSettingsRepository = tvFeedSettingsRepository;
			// These handlers are detached in Dispose. A subscribe event both registers the
			// client's message types and triggers a resend of the current state.
			this.manager.ClientDisconnected += ClientOnDisconnected;
			this.manager.ClientSubscribed += ClientOnSubscribedMessages;

			//1 - Game Setup Events
			Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
			// Each Register call converts the ApplyEvent method group to the delegate for the
			// given DTO type, so the overload whose parameter matches that type is the one
			// invoked.
			Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);

			//2 - Court Positions
			Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);

			//3 - Game Details Events
			Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamMembersUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<OfficialsUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);

			//4 - Match Events
			Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);

			//Clock Events
			Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
			// All three clock registrations lead to handlers that use OnClockGameEvent, so any
			// box-score refresh they need runs after the clock change is applied.
			Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
			Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);

			//7 - Match State Control Events
			Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchDelayedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchDelayCanceledEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchInterruptedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchCancelledEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchRescheduledEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchResultProtestedEventDto>(this, ApplyEvent);
			// Score status changes lead to a handler that lists only ac, so only the action stream
			// is pushed for them.
			Dispatcher.Register<ScoreStatusChangedEventDto>(this, ApplyEvent);

			//8 - Period Control Events
			Dispatcher.Register<PeriodSetupEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);

			//9 - Ball Posession and possession arrow
			Dispatcher.Register<BallPossessionChangedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PossessionArrowChangedEventDto>(this, ApplyEvent);

			//10 - Shots
			Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);

			//12 - Subsition
			Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);

			//13 - Turnovers
			Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

			//14 - Timeouts
			Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
			// Its handler passes default(MessageType) as the single changed type, and that value
			// decides both the box-score check and what gets sent.
			Dispatcher.Register<AvailableTimeoutsCountChangedEventDto>(this, ApplyEvent);

			//15 - Fouls
			Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);

			//16 – Additional player stats
			Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);

			//17 - Jump ball events
			Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
		}

		public void Dispose()
		{
			// The handlers are detached before the table is cleared, so a later subscribe event no
			// longer refills the sets that UnsubscribeAllClients empties.
			manager.ClientDisconnected -= ClientOnDisconnected;
			manager.ClientSubscribed -= ClientOnSubscribedMessages;

			UnsubscribeAllClients();
		}

		protected override void AfterRebootstrap(string fixtureId, TvFeedAggregatedValue value)
		{
			// Recorded first so that clients subscribing from now on get a resend for this fixture
			// through ClientOnSubscribedMessages.
			currentFixtureId = fixtureId;
			var localGame = localGamesRepository.GetGame(fixtureId);
			// The null-conditional means a missing local game is handled the same way as empty
			// setup data: both skip the setup block.
			if (!string.IsNullOrEmpty(localGame?.SetupData))
			{
				// The deserialized setup data feeds five separate parts of the value: game
				// details, teams, competition stats, standings and schedule.
				var setupData = GameSetupDataSerializer.Deserialize(localGame.SetupData);
				value.ApplyGameDetailsData(setupData);
				value.ApplyTeamsData(setupData);
				value.ApplyCompetitionStats(setupData);
				value.ApplyStandings(setupData);
				value.ApplySchedule(setupData);
			}

			var settings = tvFeedSettingsRepository.GetTvFeedSettings(fixtureId);
			// The listener is started only when settings exist, are on, and it is not already
			// listening. With no stored settings, the listener state is left unchanged.
			if (settings != null && settings.IsOn && !tvFeedListener.IsListening)
			{
				tvFeedListener.StartListenerAsync(settings.PortNumber);
			}

			// OnGameEvent skips box-score refreshes while rebootstrapping, so this is where the
			// box score catches up once the rebuild is done.
			UpdateBoxScore(value);

			// re-notify existing TCP clients after re-starting the tvFeed
			foreach (var client in manager.Clients)
			{
				// LastActionSequenceId is nullable, and a lifted comparison against null is false,
				// so clients with no recorded id go on to the resend. Example: a client at 120
				// against a value whose latest id is 80 is disconnected. A client at 80 or below
				// gets everything after its id.
				if (client.LastActionSequenceId > value.LatestActionSequenceId)
				{
					// client is messages that are not in the aggregated value! --> potential crossing of games issue
					Logger.Warn($"Client sequence id mismatch with fixture sequence id, client might by crossing fixtures! Panic: disconnect client!");
					client.Disconnect();
					continue;
				}
				// Resend replays the last non-action messages of the client's subscribed types and
				// any actions after its recorded sequence id.
				ResendLastTvFeedMessages(fixtureId, client);
			}

			// SendUpdatedBoxScore refreshes again and broadcasts box, but it returns early if the
			// value is still flagged as rebootstrapping.
			SendUpdatedBoxScore(fixtureId);
		}

		private void OnGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
		{
			// Handles the default path: any box-score refresh happens before the event's action
			// runs.
			OnGameEvent(fixtureId, action, false, messageTypesChanged);
		}

		private void OnClockGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
		{
			// Handles the clock path: any box-score refresh happens after the action, so the box
			// score is read once the clock state has changed.
			OnGameEvent(fixtureId, action, true, messageTypesChanged);
		}

		private void OnGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, bool updateBoxScoreAfterAction, params MessageType[] messageTypesChanged)
		{
			// Looks up the fixture's value, creating it if needed, so a handler never receives a
			// null value.
			var value = GetOrCreateAggregatedValue(fixtureId);
			// A refresh is needed only when box is among the changed types and the value is not
			// rebootstrapping. During a rebuild, the refresh is left to AfterRebootstrap.
			bool requiresBoxScoreUpdate = !value.IsRebootstrapping && messageTypesChanged.Contains(MessageType.box);
			if (requiresBoxScoreUpdate && !updateBoxScoreAfterAction)
			{
				UpdateBoxScore(value);
			}

			// The action runs exactly once, between the two possible refresh points, and
			// synchronously, so flags captured by the lambda are already set when this method
			// returns.
			action(value);

			if (requiresBoxScoreUpdate && updateBoxScoreAfterAction)
			{
				UpdateBoxScore(value);
			}

			// Sends follow the order the handler listed the types in. Each send checks
			// IsRebootstrapping itself, so nothing goes out during a rebuild.
			foreach (var messageType in messageTypesChanged)
			{
				if (messageType == MessageType.ac)
				{
					// Action messages take the sequential path that advances each client's
					// LastActionSequenceId instead of sending only the last message.
					SendTvFeedLatestActions(fixtureId);
				}
				else
				{
					// Sends the latest stored message of this type. If the value has no message of
					// that type yet, nothing is sent.
					SendTvFeedLatestUpdate(fixtureId, messageType);
				}
			}
		}

		// *********************** Event Handlers ***********************
		private void ApplyEvent(GameActionRemovedEventDto eventDto)
		{
			// Removing an action can change the score, the action list, play-by-play and player
			// totals, so all four streams are refreshed and sent.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyGameActionRemoved(eventDto), MessageType.ac, MessageType.st, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FixtureClearedEventDto eventDto)
		{
			// No message types are listed, so clearing skips the box-score refresh and sends
			// nothing. Clients see the cleared state only through later messages.
			OnGameEvent(eventDto.FixtureId, value => value.Clear());
		}

		private void ApplyEvent(GameActionFieldLocationModifiedEventDto eventDto)
		{
			// Captured by the lambda. It only becomes true if ApplyGameActionCourtLocationChanged
			// reports that the score changed.
			bool scoreChanged = false;

			// Only the action stream is listed here; the score-related streams are sent below, and
			// only when needed.
			OnGameEvent(eventDto.FixtureId, value => scoreChanged = value.ApplyGameActionCourtLocationChanged(eventDto), MessageType.ac);
			// Example: moving a shot across the three-point line so that
			// ApplyGameActionCourtLocationChanged returns true also pushes st and pbp and
			// recomputes and sends the box score.
			if (scoreChanged)
			{
				SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.st);
				SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.pbp);
				SendUpdatedBoxScore(eventDto.FixtureId);
			}
		}

		private void ApplyEvent(TeamShootingDirectionUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTeamShootingDirectionUpdated(eventDto));
		}

		private void ApplyEvent(PlayersOnCourtChangedEventDto eventDto)
		{
			// Lists te and pbp but not box, so changing the players on court triggers no box-score
			// refresh.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyPlayersOnCourt(eventDto.TeamId, eventDto.PlayerOnCourtIds), MessageType.te, MessageType.pbp);
		}

		private void ApplyEvent(StartingFiveUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
				{
					// The third argument is true here and false in the edited handler below. Both
					// handlers apply team 1 before team 2 and send te and pbp.
					value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, true);
					value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, true);
				},
				MessageType.te, MessageType.pbp);
		}

		private void ApplyEvent(StartingFiveEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
				{
					value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, false);
					value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, false);
				},
				MessageType.te, MessageType.pbp);
		}


		private void ApplyEvent(LicenseOptionsSetEventDto eventDto)
		{
			// Runs through OnGameEvent first so the mi message is updated. The listener handling
			// below is skipped while rebootstrapping.
			OnGameEvent(eventDto.FixtureId, val => val.ApplyLicensOptionsSet(eventDto), MessageType.mi);
			if (GetOrCreateAggregatedValue(eventDto.FixtureId).IsRebootstrapping)
			{
				return;
			}

			// Decisions combine the stored settings, the listener state and the event's Tvfeed
			// option.
			var existingSettings = tvFeedSettingsRepository.GetTvFeedSettings(eventDto.FixtureId);
			if (tvFeedListener.IsListening && existingSettings == null && eventDto.Options.Tvfeed)
			{
				// Case: listening, no stored settings, and the option is on. Settings are then
				// stored as on, with the port the listener is already using.
				tvFeedSettingsRepository.StoreTvFeedSettings(eventDto.FixtureId, true, tvFeedListener.PortNumber);
			}
			else if (existingSettings != null && !existingSettings.IsOn && tvFeedListener.IsListening || tvFeedListener.IsListening && !eventDto.Options.Tvfeed)
			{
				// Reached when listening and either the stored settings exist but are off, or the
				// event turns the option off. Because && binds tighter than ||, the second case
				// does not look at settings at all.
				tvFeedListener.StopListener();
			}
		}

		private void ApplyEvent(GeneralGameDetailsUpdatedEventDto eventDto)
		{
			// Game details feed only the mi message type.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchInfoChanged(eventDto.GameDetails), MessageType.mi);
		}

		private void ApplyEvent(TeamGeneralInfoUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTeamInfoChangedChanged(eventDto.TeamId, eventDto.TeamInfo), MessageType.te);
		}

		private void ApplyEvent(TeamPlayersUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTeamPlayersChanged(eventDto.TeamId, eventDto.Players), MessageType.te);
		}

		private void ApplyEvent(TeamMembersUpdatedEventDto eventDto)
		{
			// The country registry is handed to the value so member data can be resolved against
			// it; the same happens for officials below.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTeamMembersChanged(eventDto.TeamId, eventDto.Members, countryRegistry), MessageType.te);
		}

		private void ApplyEvent(OfficialsUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyOfficialsChanged(eventDto.Officials, countryRegistry), MessageType.of);
		}

		private void ApplyEvent(GameRulesUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyGameRulesChanged(eventDto.GameRules), MessageType.se);
		}

		private void ApplyEvent(MatchCompletedEventDto eventDto)
		{
			// Completion is the only match-status handler that also sends su alongside st, ac and
			// pbp.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Complete, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.su);
		}

		private void ApplyEvent(MatchFinishedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Finished, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchCancelledEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Cancelled, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchInterruptedEventDto eventDto)
		{
			// Interruption and delay handlers send st and ac only, without pbp.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchInterruption(eventDto.UtcEventTime, eventDto.PeriodClockTime, eventDto.Delay, eventDto.InterruptionReason), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(MatchStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.InProgress, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchDelayedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchDelay(eventDto.UtcEventTime, eventDto.Delay, eventDto.DelayReason), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(MatchDelayCanceledEventDto eventDto)
		{
			// Cancelling a delay reuses ApplyMatchDelay with a zero delay and the default reason
			// value.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchDelay(eventDto.UtcEventTime, TimeSpan.Zero, default(MatchStartDelayReasonDto)), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(PregameStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Prematch, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchResultProtestedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Protested, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchRescheduledEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Rescheduled, eventDto.UtcEventTime), MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(ScoreStatusChangedEventDto eventDto)
		{
			// The event's ActionTime is passed, not UtcEventTime as in the match-status handlers.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyScoreStatusChanged(eventDto.Status, eventDto.ActionTime), MessageType.ac);
		}

		private void ApplyEvent(PeriodConfirmedEventDto eventDto)
		{
			// Each period handler makes two changes in order: the period status, then the matching
			// match status. Here, Confirmed is followed by PeriodBreak.
			OnGameEvent(eventDto.FixtureId, value =>
			{
				value.ApplyPeriodStatusChanged(PeriodStatus.Confirmed, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.PeriodBreak, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PeriodFinishedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				// Ended also maps to PeriodBreak.
				value.ApplyPeriodStatusChanged(PeriodStatus.Ended, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.PeriodBreak, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PeriodStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				// Started is the only period status that maps the match to InProgress.
				value.ApplyPeriodStatusChanged(PeriodStatus.Started, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.InProgress, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PeriodSetupEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				// Pending is reached by PeriodSetup and maps the match to PeriodBreak.
				value.ApplyPeriodStatusChanged(PeriodStatus.Pending, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.PeriodBreak, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PossessionArrowChangedEventDto eventDto)
		{
			// Possession arrow and ball possession only affect the st and ac streams.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyPossessionArrowChanged(eventDto), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(BallPossessionChangedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyBallPossessionChanged(eventDto), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(FieldGoalShotTypeAssignedEventDto eventDto)
		{
			// Shot-type and allocation changes omit st and send ac, pbp and box, while edited,
			// inserted and registered shots also send st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalShotTypeAssigned(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalAllocated(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalEdited(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalInserted(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalRegistered(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowAutoReboundRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowEdited(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowInserted(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowResultUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowResultUpdated(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowRegistered(eventDto), MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(ClockAdjustedEventDto eventDto)
		{
			// Only a clock adjustment lists box, so through OnClockGameEvent it is the one clock
			// event that refreshes the box score after the clock changes.
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockAdjusted(eventDto.ClockStateAfterAdjustment, eventDto.Adjustment), MessageType.st, MessageType.ac, MessageType.box);
		}

		private void ApplyEvent(ClockStoppedEventDto eventDto)
		{
			// Stop and start send st and ac only, so they trigger no box-score refresh.
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockStopped(eventDto.ClockState), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(ClockStartedEventDto eventDto)
		{
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockStarted(eventDto.ClockState), MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(SubstitutionGroupEditedEventDto eventDto)
		{
			// Substitutions send box, so the refresh runs before the substitution is applied,
			// through the default path.
			OnGameEvent(eventDto.FixtureId, value => value.ApplySubstitutionEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(SubstitutionGroupInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplySubstitutionInserted(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(SubstitutionGroupRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplySubstitutionRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TurnoverEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTurnoverEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TurnoverInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTurnoverInserted(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TurnoverTypeAssignedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTurnoverTypeAssigned(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TurnoverAllocatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTurnoverAllocated(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TurnoverRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTurnoverRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyOffensiveFoulTurnoverRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(StealEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyStealEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(StealRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyStealRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(TimeoutEditedEventDto eventDto)
		{
			// Timeout handlers send ac and pbp only.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTimeoutEdited(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(TimeoutInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTimeoutInserted(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(TimeoutRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTimeoutRegistered(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(AvailableTimeoutsCountChangedEventDto eventDto)
		{
			// default(MessageType) is the enum's zero value. Whatever member that is becomes the
			// only type checked for box and the only type sent.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTimeoutsCountChanged(eventDto), default(MessageType));
		}

		private void ApplyEvent(FoulOnEditedEventDto eventDto)
		{
			// Foul-on events omit st, while the register, allocate, type and insert/edit foul
			// handlers below also send st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulOnEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FoulOnRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulOnRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FoulEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulInserted(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto eventDto)
		{
			// Awarding free throws to a foul sends ac, pbp and box but not st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulAwarded(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FoulTypeAssignedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulTypeAssigned(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulAllocatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulAllocated(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(ReboundEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyReboundEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(ReboundRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyReboundRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(BlockEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyBlockEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(BlockRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyBlockRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(AssistEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyAssistEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(AssistRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyAssistRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(JumpBallSituationEditedEventDto eventDto)
		{
			// Jump-ball handlers send ac and pbp only, with no box-score refresh.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyJumpBallSituationEdited(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(JumpBallSituationRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyJumpBallSituationRegistered(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(JumpBallRecoveredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyJumpBallRecovered(eventDto), MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(JumpBallRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyJumpBallRegistered(eventDto), MessageType.ac, MessageType.pbp);
		}

		// ******************************* TvFeed messages *******************************
		private void SendUpdatedBoxScore(string fixtureId)
		{
			// Broadcasting is suppressed for the whole rebuild, so AfterRebootstrap's own call
			// reaches clients only if the flag is already clear there.
			var value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
			{
				return;
			}
			// The box score is recomputed from the providers before sending, so the box message
			// reflects the current provider data.
			UpdateBoxScore(value);
			SendTvFeedLatestUpdate(fixtureId, MessageType.box);
		}

		private void UpdateBoxScore(TvFeedAggregatedValue value)
		{
			// The null and false arguments are passed to the provider unchanged; only the fixture
			// id varies here.
			AdvancedBoxScore boxScore = boxScoreProvider.GetAdvancedBoxScore(value.FixtureId, null, false);
			ScoringStatistics scoreStatistics = scoreProvider.GetScoringStatistics(value.FixtureId);
			// The box score and the scoring statistics are applied together in one call.
			value.ApplyBoxScoreUpdated(boxScore, scoreStatistics);
		}

		/// <summary>
		/// These are the types for which only the latest message matters on connect. ac is left out
		/// because its history is replayed by sequence id instead.
		/// </summary>
		private static readonly IReadOnlyList<MessageType> NonSequentialResendableMessageTypes = new List<MessageType>
		{
			MessageType.st,
			MessageType.se,
			MessageType.mi,
			MessageType.te,
			MessageType.of,
			MessageType.box,
			MessageType.pbp,
			MessageType.cs,
			MessageType.sd,
			MessageType.sc
		};

		// When a new client connects to the ActionFixture, we need to update the states for the various data blocks
		private void ResendLastTvFeedMessages(string fixtureId, ITvFeedClient client)
		{
			// If the value is rebuilding, nothing is sent and an error is logged, so the client is
			// left waiting for the next live updates.
			var value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
			{
				Logger.Error("Client requested messages for a fixture which is being boostrapped! Cannot re-send last messages.");
				return;
			}

			var messageTypes = client.SubscribedMessageTypes;
			foreach (var messageType in NonSequentialResendableMessageTypes)
			{
				// Only the types the client subscribed to are resent, and only if the value
				// already holds a message of that type.
				if (messageTypes.Contains(messageType))
				{
					var message = value.GetLastMessageClone(messageType);
					if (message != null)
					{
						client.Send(message);
					}
				}
			}

			// action messages need to be sent sequentially
			if (messageTypes.Contains(MessageType.ac))
			{
				// Uses the same lock as the broadcast path, so a resend and a broadcast cannot
				// both move this client's sequence id.
				lock (actionUpdateSync)
				{
					int latestActionSequenceId = value.LatestActionSequenceId;
					// A client seen for the first time is pinned to the current latest id without
					// any action history. It will receive only actions after that point.
					if (!client.LastActionSequenceId.HasValue)
					{
						client.LastActionSequenceId = latestActionSequenceId;
					}
					else
					{
						// Example: a client last at 40 with latest 55 gets what GetActionMessages
						// returns from 40, and is then set to 55.
						var actions = value.GetActionMessages(client.LastActionSequenceId.Value);
						client.LastActionSequenceId = latestActionSequenceId;
						foreach (var actionMessage in actions)
						{
							client.Send(actionMessage);
						}
					}
				}
			}

			// The pending flag is cleared only when a pbp message exists, so a client connecting
			// before any play-by-play stays pending for the next resend.
			if (client.PlayByPlayOnConnectPending)
			{
				var playByPlayMessage = value.GetLastMessageClone(MessageType.pbp);
				if (playByPlayMessage != null)
				{
					client.PlayByPlayOnConnectPending = false;
					client.Send(playByPlayMessage);
				}
			}
		}

		private void SendTvFeedLatestActions(string fixtureId)
		{
			// Looked up again here rather than passed in, so this method also works when called on
			// its own.
			var value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
			{
				return;
			}

			// find out the largest sequence id and store it as the last sequence id transmitted to the client
			// do this within the lock so we get all actions messages exactly once
			lock (actionUpdateSync)
			{
				// The latest id is read once inside the lock, so every client in this pass
				// advances to the same id.
				int latestActionSequenceId = value.LatestActionSequenceId;
				foreach (var client in GetClientsSubscribedToMessage(MessageType.ac))
				{
					// A client with no recorded id is first pinned to the latest id, so this pass
					// sends it only what GetActionMessages returns from that point.
					if (!client.LastActionSequenceId.HasValue)
					{
						client.LastActionSequenceId = latestActionSequenceId;
					}

					var actions = value.GetActionMessages(client.LastActionSequenceId.Value);
					// The id is advanced before the sends, so it still moves forward even if a
					// send fails.
					client.LastActionSequenceId = latestActionSequenceId;
					foreach (var actionMessage in actions)
					{
						client.Send(actionMessage);
					}
				}
			}
		}

		private void SendTvFeedLatestUpdate(string fixtureId, MessageType messageType)
		{
			// Does nothing while rebuilding, or when the value has no message of this type yet.
			var value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
			{
				return;
			}

			var message = value.GetLastMessageClone(messageType);
			if (message == null)
			{
				return;
			}

			foreach (var client in GetClientsSubscribedToMessage(messageType))
			{
				// The same message instance is sent to every subscriber of this type.
				client.Send(message);
			}
		}

		// ************************ Client Subscribe Handling ************************

		private void ClientOnSubscribedMessages(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
		{
			// The event exposes the client through a broader type, so it is cast to reach
			// SubscribedMessageTypes and the other feed members.
			var client = (ITvFeedClient) tvFeedClientEventArgs.Client;
			var messageTypes = client.SubscribedMessageTypes;
			// The subscribed types are copied to an array before registration, so the client's
			// collection is only read once here.
			SubscribeClientToMessage(client, messageTypes.ToArray());

			if (!string.IsNullOrEmpty(currentFixtureId))
			{
				// Resend happens only once a fixture has been rebootstrapped, giving the new
				// client the current state right after subscribing.
				ResendLastTvFeedMessages(currentFixtureId, client);
			}
		}

		private void ClientOnDisconnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
		{
			var client = (ITvFeedClient) tvFeedClientEventArgs.Client;
			// Removes the client from every type's set. Its sequence id and other client state are
			// untouched.
			UnsubscribeClientFromMessages(client);
		}

		internal void UnsubscribeAllClients()
		{
			lock (messageSubscribersSync)
			{
				// The keys are copied to a list first. Only the sets are cleared, so the keys stay
				// and later subscriptions reuse the existing empty sets.
				foreach (var messageType in messageSubscribers.Keys.ToList())
				{
					messageSubscribers[messageType].Clear();
				}
			}
		}

		private void UnsubscribeClientFromMessages(ITvFeedClient client)
		{
			lock (messageSubscribersSync)
			{
				// Removing a client that is absent from a set does nothing, so disconnecting twice
				// is harmless.
				foreach (var subscribers in messageSubscribers.Values)
				{
					subscribers.Remove(client);
				}
			}
		}

		private void SubscribeClientToMessage(ITvFeedClient client, params MessageType[] messagesTypes)
		{
			lock (messageSubscribersSync)
			{
				foreach (MessageType messageType in messagesTypes)
				{
					// A set is created on a type's first subscriber. A HashSet ignores a repeated
					// add, so subscribing twice does not cause double sends.
					if (!messageSubscribers.ContainsKey(messageType))
					{
						messageSubscribers.Add(messageType, new HashSet<ITvFeedClient>());
					}
					messageSubscribers[messageType].Add(client);
				}
			}
		}

		private List<ITvFeedClient> GetClientsSubscribedToMessage(MessageType messageType)
		{
			lock (messageSubscribersSync)
			{
				// Returns a copy made under the lock, so callers can send without holding
				// messageSubscribersSync. An unknown type yields an empty list.
				return messageSubscribers.TryGetValue(messageType, out HashSet<ITvFeedClient> subscribers) ? subscribers.ToList() : new List<ITvFeedClient>();
			}
		}

		internal Dictionary<MessageType, HashSet<ITvFeedClient>> GetAllSubscriptions()
		{
			lock (messageSubscribersSync)
			{
				// Each set is copied into a new HashSet, so the caller can change the result
				// without touching the live table. The client objects themselves are shared.
				Dictionary<MessageType, HashSet<ITvFeedClient>> copy = new Dictionary<MessageType, HashSet<ITvFeedClient>>();
				foreach (KeyValuePair<MessageType, HashSet<ITvFeedClient>> entry in messageSubscribers)
				{
					copy[entry.Key] = new HashSet<ITvFeedClient>(messageSubscribers[entry.Key]);
				}
				return copy;
			}
		}
	}
}
