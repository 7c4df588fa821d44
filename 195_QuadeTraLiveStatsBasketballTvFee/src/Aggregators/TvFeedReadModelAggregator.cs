/*
 * Keeps a per-fixture TV feed read model up to date from dispatched basketball game events and
 * pushes the resulting messages to connected TV feed clients. Each event handler hands OnGameEvent
 * a change to apply and the message types that change touches. OnGameEvent may refresh box score
 * data from the providers before or after the change, then walks the types in order: for ac it
 * sends each client the actions newer than the last one it saw, and for every other type it sends
 * the latest stored message. Subscriptions are kept in a map from message type to client set under
 * one lock, and a second lock serialises the per-client action sequence tracking. While the value
 * is rebootstrapping, refreshes and sends are skipped, and AfterRebootstrap then reloads setup
 * data, refreshes the box score and replays the latest messages to every client.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;
using ITvFeedClient = QuadeTra.LiveStats.Basketball.TvFeed.Clients.ITvFeedClient;
using PeriodStatus = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts.PeriodStatus;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Aggregators
{
	/// <summary>
	/// Read model aggregator whose per-fixture value is a TvFeedAggregatedValue; it also owns the
	/// client subscription table and detaches from the client manager on Dispose.
	/// </summary>
	public class TvFeedReadModelAggregator : ReadModelAggregator<TvFeedAggregatedValue>, IDisposable
	{
		private readonly IBoxScoreProvider boxScoreProvider;
		private readonly IScoreProvider scoreProvider;
		private readonly ICountryRegistry countryRegistry;
		private readonly ITvFeedSettingsRepository tvFeedSettingsRepository;
		private readonly ILocalGamesRepository localGamesRepository;
		private readonly ITvFeedListener tvFeedListener;
		private readonly ITvFeedClientManager manager;
		/// <summary>
		/// Set only in AfterRebootstrap and read by ClientOnSubscribedMessages to choose which
		/// fixture's snapshot a new subscriber receives; while it is null or empty, new subscribers
		/// get no snapshot at all.
		/// </summary>
		private string currentFixtureId;

		/// <summary>
		/// Stores the collaborators, hooks the client manager's connect and disconnect events, and
		/// registers one ApplyEvent overload per event type; the ApplyEvent methods are private and
		/// referenced only here, so a new handler needs its own Register line to be reached.
		/// </summary>
		public TvFeedReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber,
			ITvFeedListener tvFeedListener,
			ITvFeedSettingsRepository tvFeedSettingsRepository,
			ITvFeedClientManager manager,
			IBoxScoreProvider boxScoreProvider,
			ILocalGamesRepository localGamesRepository,
			IScoreProvider scoreProvider,
			ICountryRegistry countryRegistry)
			: base(eventStreamSubscriber)
		{
			this.tvFeedListener = tvFeedListener;
			this.manager = manager;
			this.boxScoreProvider = boxScoreProvider;
			this.localGamesRepository = localGamesRepository;
			this.scoreProvider = scoreProvider;
			this.countryRegistry = countryRegistry;

			this.tvFeedListener = tvFeedListener;
			this.tvFeedSettingsRepository = tvFeedSettingsRepository;
			// These two handlers are removed again in Dispose.
			this.manager.ClientDisconnected += ClientOnDisconnected;
			this.manager.ClientSubscribed += ClientOnSubscribedMessages;

			Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamMembersUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<OfficialsUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
			Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);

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
			Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchRescheduledEventDto>(this, ApplyEvent);
			Dispatcher.Register<MatchResultProtestedEventDto>(this, ApplyEvent);
			Dispatcher.Register<ScoreStatusChangedEventDto>(this, ApplyEvent);

			Dispatcher.Register<PeriodSetupEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);

			Dispatcher.Register<BallPossessionChangedEventDto>(this, ApplyEvent);
			Dispatcher.Register<PossessionArrowChangedEventDto>(this, ApplyEvent);

			Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);

			Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);

			Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);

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
			Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
		}

		/// <summary>
		/// Snapshot message types that ResendLastTvFeedMessages replays from the last stored
		/// message; ac is absent because actions are replayed by sequence id, and any type not
		/// listed (su, for example) is never replayed to a client that subscribes later.
		/// </summary>
		private readonly static IReadOnlyList<MessageType> NonSequentialResendableMessageTypes = new List<MessageType>
		{
			MessageType.st, MessageType.se, MessageType.mi, MessageType.te, MessageType.of, MessageType.box, MessageType.pbp, MessageType.cs, MessageType.sd, MessageType.sc
		};

		/// <summary>
		/// Detaches from the manager events first so no new subscription is added while the sets
		/// are being cleared; the per-type sets are emptied but their keys stay in the map.
		/// </summary>
		public void Dispose()
		{
			manager.ClientDisconnected -= ClientOnDisconnected;
			manager.ClientSubscribed -= ClientOnSubscribedMessages;
			UnsubscribeAllClients();
		}

		/// <summary>
		/// Hook that receives the rebuilt value for fixtureId. Because OnGameEvent and every send
		/// method skip their work while IsRebootstrapping is set, this is where setup data,
		/// listener state, box score and client catch-up are all brought in line with the rebuilt
		/// value.
		/// </summary>
		protected override void AfterRebootstrap(string fixtureId, TvFeedAggregatedValue value)
		{
			// Recorded first so that clients subscribing from now on are sent snapshots from this
			// fixture.
			currentFixtureId = fixtureId;

			LocalGame localGame = localGamesRepository.GetGame(fixtureId);

			// A missing local game or empty SetupData skips all five setup steps, leaving those
			// parts of the value as the rebuild left them.
			if (!string.IsNullOrEmpty(localGame?.SetupData))
			{
				Fixture fixture = GameSetupDataSerializer.Deserialize(localGame.SetupData);
				value.ApplyGameDetailsData(fixture);
				value.ApplyTeamsData(fixture);
				value.ApplyCompetitionStats(fixture);
				value.ApplyStandings(fixture);
				value.ApplySchedule(fixture);
			}

			FixtureTvFeedSettings tvFeedSettings = tvFeedSettingsRepository.GetTvFeedSettings(fixtureId);
			if (tvFeedSettings != null)
			{
				// The listener is started only when stored settings exist, are switched on, and it
				// is not already listening; with no stored settings the listener state is left
				// alone.
				if (tvFeedSettings.IsOn && !tvFeedListener.IsListening)
				{
					tvFeedListener.StartListenerAsync(tvFeedSettings.PortNumber);
				}
			}

			// Replaces the per-event box score refreshes that OnGameEvent skipped during the
			// rebuild, so the messages resent below carry current box data.
			UpdateBoxScore(value);

			foreach (ITvFeedClient client in manager.Clients)
			{
				// A client whose last seen action id is above this fixture's latest cannot have
				// been following this fixture: for example, a client at 120 while the fixture is
				// at 80 is disconnected and skipped. A null id, meaning the client has not been
				// given actions yet, passes through.
				if (client.LastActionSequenceId != null &&
				    client.LastActionSequenceId > value.LatestActionSequenceId)
				{
					// This should never happen, but due to refactored tests, we still have some potential 
					// to cross fixtures. If we detect that the client is connected to anothe fixture that
					// we are currently bootstrapping then disconnect it! And log an error.
					Logger.Warn(
						"Client sequence id mismatch with fixture sequence id, client might by crossing fixtures! Panic: disconnect client!");
					client.Disconnect();
					continue;
				}

				// Replays the stored snapshot messages this client subscribes to and catches it up
				// on actions since its last seen id.
				ResendLastTvFeedMessages(fixtureId, client);
			}

			// Refreshes the box score once more and sends the box message to every box subscriber
			// after all clients have been caught up.
			SendUpdatedBoxScore(fixtureId);
		}

		/// <summary>
		/// Default path: when box is listed, the box score is refreshed before the change is
		/// applied.
		/// </summary>
		private void OnGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
		{
			OnGameEvent(fixtureId, action, false, messageTypesChanged);
		}

		/// <summary>
		/// Clock path: when box is listed, the refresh runs after the change, so
		/// ApplyBoxScoreUpdated works on a value whose clock state is already updated. Of the clock
		/// handlers, only ClockAdjusted lists box.
		/// </summary>
		private void OnClockGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, params MessageType[] messageTypesChanged)
		{
			OnGameEvent(fixtureId, action, true, messageTypesChanged);
		}


		/// <summary>
		/// Applies one change and pushes the listed message types in argument order. Example with
		/// FieldGoalRegistered (st, ac, pbp, box): box data is refreshed, the field goal is
		/// applied, then the st snapshot, the new actions, the pbp snapshot and the box snapshot go
		/// out in that order.
		/// </summary>
		private void OnGameEvent(string fixtureId, Action<TvFeedAggregatedValue> action, bool updateBoxScoreAfterAction, params MessageType[] messageTypesChanged)
		{
			TvFeedAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);

			// If we are in bootstrap mode, the box score should not be updated, nor sent, because there is a special handling for this in the AfterRebootstrap.
			bool updateBoxScoreAndSendBoxScoreUpdate = !value.IsRebootstrapping && messageTypesChanged.Contains(MessageType.box);

			// The refresh happens only when box is listed and no rebuild is running; an empty type
			// list, as in FixtureCleared, means no refresh and no sends.
			if (updateBoxScoreAndSendBoxScoreUpdate && !updateBoxScoreAfterAction)
				UpdateBoxScore(value);

			// The change is applied even during a rebuild so the value is reconstructed; only the
			// refresh and the sends are held back.
			action.Invoke(value);

			if (updateBoxScoreAndSendBoxScoreUpdate && updateBoxScoreAfterAction)
				UpdateBoxScore(value);

			// No client receives anything while rebootstrapping, because each send method checks
			// the flag itself.
			foreach (MessageType messageType in messageTypesChanged)
			{
				if (messageType == MessageType.ac) // Actions are special because they are sequential and clients track what they already processed
				{
					// Sends each client every action after its own last seen id instead of only
					// the newest one.
					SendTvFeedLatestActions(fixtureId);
				}
				else
				{
					SendTvFeedLatestUpdate(fixtureId, messageType);
				}
			}
		}

#region EventHandlers

		private void ApplyEvent(GameActionRemovedEventDto eventDto)
		{
			// Removing an action can change the score, the play-by-play and the box score, so all
			// of those are sent along with the actions.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyGameActionRemoved(eventDto),
				MessageType.ac, MessageType.st, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FixtureClearedEventDto eventDto)
		{
			// No message types are listed, so the cleared value is neither pushed to clients nor
			// given a box score refresh.
			OnGameEvent(eventDto.FixtureId, value => value.Clear());
		}

		private void ApplyEvent(GameActionFieldLocationModifiedEventDto eventDto)
		{
			// Captured by the lambda; OnGameEvent runs the lambda synchronously, so the flag is
			// set before it is checked below.
			bool scoreChanged = false;
			OnGameEvent(eventDto.FixtureId, value => { scoreChanged = value.ApplyGameActionCourtLocationChanged(eventDto); },
				MessageType.ac);
			// st, pbp and box go out only when ApplyGameActionCourtLocationChanged reports a
			// change. Box goes through SendUpdatedBoxScore because box is not in the list passed
			// to OnGameEvent, and it is sent after st.
			if (scoreChanged)
			{
				// Only updates if values were changed
				SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.st);
				SendTvFeedLatestUpdate(eventDto.FixtureId, MessageType.pbp);
				SendUpdatedBoxScore(eventDto.FixtureId);
			}
		}
		
		private void ApplyEvent(TeamShootingDirectionUpdatedEventDto eventDto)
		{
			// No message types are listed, so the new direction reaches clients only with a later
			// message that carries it.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyTeamShootingDirectionUpdated(eventDto));
		}

		private void ApplyEvent(PlayersOnCourtChangedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyPlayersOnCourt(eventDto.TeamId, eventDto.PlayerOnCourtIds), MessageType.te, MessageType.pbp);
		}

		private void ApplyEvent(StartingFiveUpdatedEventDto eventDto)
		{
			// Updated and Edited differ only in the boolean passed to ApplyStartingFive, true here
			// and false in the Edited handler.
			OnGameEvent(eventDto.FixtureId, value =>
			{
				value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, true);
				value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, true);
			}, MessageType.te, MessageType.pbp);
		}

		private void ApplyEvent(StartingFiveEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				value.ApplyStartingFive(TeamIdDto.Team1, eventDto.Team1StartingFive, false);
				value.ApplyStartingFive(TeamIdDto.Team2, eventDto.Team2StartingFive, false);
			}, MessageType.te, MessageType.pbp);
		}

		private void ApplyEvent(LicenseOptionsSetEventDto eventDto)
		{
			// The mi message is applied and sent first; the listener management below runs
			// afterwards.
			OnGameEvent(eventDto.FixtureId, val => val.ApplyLicenseOptionsSet(eventDto), MessageType.mi);

			// Fetched again only to check the rebuild flag, so a replay neither writes settings
			// nor stops the listener.
			var value = GetOrCreateAggregatedValue(eventDto.FixtureId);
			if (value.IsRebootstrapping)
				return;
			
			FixtureTvFeedSettings tvFeedSettings = tvFeedSettingsRepository.GetTvFeedSettings(eventDto.FixtureId);
			// Cases: listening, no stored settings, and options enable the feed, then settings are
			// stored as on with the current port. Otherwise the listener stops when it is
			// listening and either the stored settings are off or the options disable the feed.
			// Example: listening, settings null, Tvfeed false, so the first test fails, the second
			// passes, and the listener stops. When not listening, neither branch runs.
			if (tvFeedListener.IsListening && tvFeedSettings == null && eventDto.Options.Tvfeed)
			{
				tvFeedSettingsRepository.StoreTvFeedSettings(eventDto.FixtureId, true, tvFeedListener.PortNumber);
			}
			else if ((tvFeedSettings != null && !tvFeedSettings.IsOn && tvFeedListener.IsListening) || (tvFeedListener.IsListening && !eventDto.Options.Tvfeed))
			{
				tvFeedListener.StopListener();
			}
		}

		private void ApplyEvent(GeneralGameDetailsUpdatedEventDto eventDto)
		{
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
			// The only handler that lists su, and su is not in the resend list, so su reaches only
			// clients subscribed at that moment.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Complete, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.su);
		}

		private void ApplyEvent(MatchFinishedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Finished, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchCancelledEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Cancelled, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchInterruptedEventDto eventDto)
		{
			// Unlike the other match status handlers, an interruption sends st and ac but not pbp.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchInterruption(eventDto.UtcEventTime, eventDto.PeriodClockTime, eventDto.Delay, eventDto.InterruptionReason),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(MatchStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.InProgress, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchDelayedEventDto eventDto)
		{
			// A delay sends only st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchDelay(eventDto.UtcEventTime, eventDto.Delay, eventDto.DelayReason),
				MessageType.st);
		}

		private void ApplyEvent(MatchDelayCanceledEventDto eventDto)
		{
			// Cancelling a delay reuses ApplyMatchDelay with a zero delay and an Unspecified
			// reason, and sends ac as well as st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchDelay(eventDto.UtcEventTime, TimeSpan.Zero, MatchStartDelayReasonDto.Unspecified),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(PregameStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Prematch, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchResultProtestedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Protested, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(MatchRescheduledEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyMatchStatusChanged(MatchStatus.Rescheduled, eventDto.UtcEventTime),
				MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(ScoreStatusChangedEventDto eventDto)
		{
			// Sends only the actions; no snapshot message is pushed for this change.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyScoreStatusChanged(eventDto.Status, eventDto.ActionTime),
				MessageType.ac);
		}

		private void ApplyEvent(PeriodConfirmedEventDto eventDto)
		{
			// Each period handler applies the period status first and then the match status:
			// Confirmed, Ended and Pending go with PeriodBreak, and Started goes with InProgress.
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
				value.ApplyPeriodStatusChanged(PeriodStatus.Ended, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.PeriodBreak, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PeriodStartedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				value.ApplyPeriodStatusChanged(PeriodStatus.Started, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.InProgress, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PeriodSetupEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value =>
			{
				value.ApplyPeriodStatusChanged(PeriodStatus.Pending, eventDto.Period, eventDto.UtcEventTime);
				value.ApplyMatchStatusChanged(MatchStatus.PeriodBreak, eventDto.UtcEventTime);
			}, MessageType.st, MessageType.ac, MessageType.pbp);
		}

		private void ApplyEvent(PossessionArrowChangedEventDto eventDto)
		{
			// Possession changes send st and ac only, with no play-by-play or box score.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyPossessionArrowChanged(eventDto),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(BallPossessionChangedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyBallPossessionChanged(eventDto),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(FieldGoalShotTypeAssignedEventDto eventDto)
		{
			// Assigning a shot type or a player leaves st out, while registering, inserting or
			// editing a field goal also sends st.
			OnGameEvent(eventDto.FixtureId, value =>
				value.ApplyFieldGoalShotTypeAssigned(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalAllocated(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalEdited(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalInserted(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FieldGoalRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFieldGoalRegistered(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}
		
		private void ApplyEvent(FreeThrowEditedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowEdited(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowInserted(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowResultUpdatedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowResultUpdated(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowRegistered(eventDto),
				MessageType.st, MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(ClockAdjustedEventDto eventDto)
		{
			// Only this clock handler lists box, so it is the only one where the after-action
			// refresh in OnClockGameEvent takes place.
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockAdjusted(eventDto.ClockStateAfterAdjustment, eventDto.Adjustment),
				MessageType.st, MessageType.ac, MessageType.box);
		}

		private void ApplyEvent(ClockStoppedEventDto eventDto)
		{
			// Clock start and stop go through the clock path but list no box, so no box score
			// refresh happens for them.
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockStopped(eventDto.ClockState),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(ClockStartedEventDto eventDto)
		{
			OnClockGameEvent(eventDto.FixtureId, value => value.ApplyClockStarted(eventDto.ClockState),
				MessageType.st, MessageType.ac);
		}

		private void ApplyEvent(SubstitutionGroupEditedEventDto eventDto)
		{
			// Substitutions change the box score and play-by-play but not st.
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
			// Timeouts send actions and play-by-play only, with no box score refresh.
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

		private void ApplyEvent(FoulOnEditedEventDto eventDto)
		{
			// FoulOn and FoulAwarded leave st out, while the other foul handlers list st last, so
			// st goes out after box.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulOnEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FoulOnRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulOnRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FoulEditedEventDto eventDto)
		{
			// st comes after box here, the reverse of the field goal and free throw handlers.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulInsertedEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulInserted(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto eventDto)
		{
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

		private void ApplyEvent(FoulDoubleRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFoulDoubleRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box, MessageType.st);
		}

		private void ApplyEvent(ReboundEditedEventDto eventDto)
		{
			// Rebound handlers all send ac, pbp and box, with no st.
			OnGameEvent(eventDto.FixtureId, value => value.ApplyReboundEdited(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(ReboundRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyReboundRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
		}

		private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto eventDto)
		{
			OnGameEvent(eventDto.FixtureId, value => value.ApplyFreeThrowAutoReboundRegistered(eventDto), MessageType.ac, MessageType.pbp, MessageType.box);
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
			// Jump ball handlers send ac and pbp only, with no box score refresh.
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

#endregion

		// Is NOT called from OnGameEvent, because in some cases, we want to update the box score BEFORE sending any updates, but for example after we send an updates for "st", because box score sends full team box score, which contains opponent score. If you try to change that, please make sure you run integration tests
		private void SendUpdatedBoxScore(string fixtureId)
		{
			// Skips entirely during a rebuild; otherwise it refreshes from the providers and
			// pushes the last box message. It is used by AfterRebootstrap and by the location
			// handler, both outside OnGameEvent's own box handling.
			TvFeedAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
				return;
			UpdateBoxScore(value);

			SendTvFeedLatestUpdate(fixtureId, MessageType.box);
		}
		
		private void UpdateBoxScore(TvFeedAggregatedValue value)
		{
			// Reads the fixture's box score with its period breakdown and its scoring statistics
			// from the two providers, passing null and false as given, then writes both into the
			// value. There is no rebuild check here; callers decide when to call it.
			var boxScoreData = boxScoreProvider.GetBoxScoreWithPeriodBoxScores(value.FixtureId, null, false);
			var scoringStatistics = scoreProvider.GetScoringStatistics(value.FixtureId, null);

			value.ApplyBoxScoreUpdated(boxScoreData, scoringStatistics);
		}

		/// <summary>
		/// Catches one client up: stored snapshots first, then missed actions, then a pending
		/// play-by-play on connect.
		/// </summary>
		private void ResendLastTvFeedMessages(string fixtureId, ITvFeedClient client)
		{
			TvFeedAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);
			// Nothing is sent during a rebuild; AfterRebootstrap replays to every client once the
			// rebuild is over.
			if (value.IsRebootstrapping)
			{
				Logger.Error("Client requested messages for a fixture which is being boostrapped! Cannot re-send last messages.");
				return;
			}

			ReadOnlySet<MessageType> clientSubscribedMessages = client.SubscribedMessageTypes;

			// Walks the fixed list in its own order, sending only the types this client subscribes
			// to that already have a stored message.
			foreach (MessageType nonSequentialResendableMessageType in NonSequentialResendableMessageTypes)
			{
				if (clientSubscribedMessages.Contains(nonSequentialResendableMessageType))
				{
					MessageBase message = value.GetLastMessageClone(nonSequentialResendableMessageType);
					if (message != null)
					{
						client.Send(message);
					}
				}
			}

			// Holds actionUpdateSync so this catch-up cannot interleave with
			// SendTvFeedLatestActions advancing the same client's id.
			if (clientSubscribedMessages.Contains(MessageType.ac))
			{
				lock (actionUpdateSync)
				{
					int currentLatestActionSequenceId = value.LatestActionSequenceId;

					if (client.LastActionSequenceId == null)
					{
						// First time the client subscribes to this fixture, we don't want to resend all the actions
						client.LastActionSequenceId = currentLatestActionSequenceId;
					}
					else
					{
						// Re-send actions 
						ActionMessage[] newActions = value.GetActionMessages(client.LastActionSequenceId.Value);
						// The id is advanced to the fixture's latest before sending. Example: a
						// client at 40 with the fixture at 45 is sent whatever GetActionMessages
						// returns for 40, and is left at 45.
						client.LastActionSequenceId = currentLatestActionSequenceId;
						foreach (ActionMessage actionMessage in newActions)
						{
							client.Send(actionMessage);
						}
					}
				}
			}

			// The flag is cleared only once a pbp message exists, so a client that connects before
			// any play-by-play keeps the flag and gets it on a later resend.
			if (client.PlayByPlayOnConnectPending)
			{
				MessageBase message = value.GetLastMessageClone(MessageType.pbp);
				if (message != null)
				{
					client.PlayByPlayOnConnectPending = false;
					client.Send(message);
				}
			}
		}

		/// <summary>
		/// Pushes new actions to every ac subscriber and advances each one's last seen id to the
		/// fixture's latest.
		/// </summary>
		private void SendTvFeedLatestActions(string fixtureId)
		{
			TvFeedAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
				return;
			lock (actionUpdateSync) // Lock to make sure we don't increment the value
			{
				// Read once under the lock, so every client in this pass ends at the same id.
				int currentLatestActionSequenceId = value.LatestActionSequenceId;

				foreach (ITvFeedClient subscribedClient in GetClientsSubscribedToMessage(MessageType.ac))
				{
					// A client with no id yet is first set to the latest; for example, with latest
					// 50 it is asked for GetActionMessages(50), so earlier history is not replayed
					// to it.
					if (subscribedClient.LastActionSequenceId == null)
					{
						subscribedClient.LastActionSequenceId = currentLatestActionSequenceId;
					}

					ActionMessage[] newActions = value.GetActionMessages(subscribedClient.LastActionSequenceId.Value);
					subscribedClient.LastActionSequenceId = currentLatestActionSequenceId;
					foreach (ActionMessage actionMessage in newActions)
					{
						subscribedClient.Send(actionMessage);
					}
				}
			}
		}

		/// <summary>
		/// Sends the latest stored message of one type to every subscriber; nothing is sent during
		/// a rebuild or when no message of that type is stored yet.
		/// </summary>
		private void SendTvFeedLatestUpdate(string fixtureId, MessageType messageType)
		{
			TvFeedAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);
			if (value.IsRebootstrapping)
				return;
			// One clone is fetched and the same instance is sent to every subscriber.
			MessageBase lastMessage = value.GetLastMessageClone(messageType);
			if (lastMessage == null)
				return;

			// The subscriber list is a copy, so the sends happen outside messageSubscribersSync.
			foreach (ITvFeedClient tvFeedClient in GetClientsSubscribedToMessage(messageType))
			{
				tvFeedClient.Send(lastMessage);
			}
		}

		private void ClientOnSubscribedMessages(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
		{
			// Direct cast: a Client of any other type raises InvalidCastException.
			ITvFeedClient tvFeedClient = (ITvFeedClient)tvFeedClientEventArgs.Client;
			ReadOnlySet<MessageType> subscribedMessages = tvFeedClient.SubscribedMessageTypes;
			// Only adds entries; types the client subscribed to earlier but no longer lists are
			// not removed here, and HashSet ignores repeats.
			SubscribeClientToMessage(tvFeedClient, subscribedMessages.ToArray());
			// Send current snapshot of the subscribed messages
			if (!string.IsNullOrEmpty(currentFixtureId))
			{
				// The new subscriber gets the current snapshot of the fixture set by the last
				// AfterRebootstrap.
				ResendLastTvFeedMessages(currentFixtureId, tvFeedClient);
			}
		}

		private void ClientOnDisconnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
		{
			ITvFeedClient tvFeedClient = (ITvFeedClient)tvFeedClientEventArgs.Client;
			// Removes the client from every per-type set so later sends skip it.
			UnsubscribeClientFromMessages(tvFeedClient);
		}

#region MessageSubscribers

		/// <summary>
		/// Serialises reading the fixture's latest action id and advancing each client's
		/// LastActionSequenceId between live pushes and resends. SendTvFeedLatestActions takes
		/// messageSubscribersSync while holding it; nothing here takes the two locks in the
		/// opposite order.
		/// </summary>
		private readonly object actionUpdateSync = new object();
		/// <summary>
		/// A set is created per message type the first time a client subscribes to it; keys are
		/// never removed, only emptied.
		/// </summary>
		private readonly Dictionary<MessageType, HashSet<ITvFeedClient>> messageSubscribers = new Dictionary<MessageType, HashSet<ITvFeedClient>>();
		/// <summary>
		/// Guards every read and write of messageSubscribers.
		/// </summary>
		private readonly object messageSubscribersSync = new object();

		/// <summary>
		/// Clears each set in place; only the set contents change, so enumerating the dictionary
		/// stays valid.
		/// </summary>
		internal void UnsubscribeAllClients()
		{
			lock (messageSubscribersSync)
			{
				foreach (KeyValuePair<MessageType, HashSet<ITvFeedClient>> pair in messageSubscribers)
				{
					messageSubscribers[pair.Key].Clear();
				}
			}
		}

		/// <summary>
		/// Remove on a set that lacks the client does nothing, so a client with no subscriptions is
		/// harmless here.
		/// </summary>
		private void UnsubscribeClientFromMessages(ITvFeedClient client)
		{
			lock (messageSubscribersSync)
			{
				foreach (KeyValuePair<MessageType, HashSet<ITvFeedClient>> pair in messageSubscribers)
				{
					messageSubscribers[pair.Key].Remove(client);
				}
			}
		}

		/// <summary>
		/// Creates the set for a type on first use, then adds the client to it.
		/// </summary>
		private void SubscribeClientToMessage(ITvFeedClient client, params MessageType[] messagesTypes)
		{
			lock (messageSubscribersSync)
			{
				foreach (MessageType messageType in messagesTypes)
				{
					if (!messageSubscribers.ContainsKey(messageType))
					{
						messageSubscribers.Add(messageType, new HashSet<ITvFeedClient>());
					}

					messageSubscribers[messageType].Add(client);
				}
			}
		}

		/// <summary>
		/// Returns a copy so callers can iterate and send outside the lock; a type nobody has
		/// subscribed to yields an empty list.
		/// </summary>
		private List<ITvFeedClient> GetClientsSubscribedToMessage(MessageType messageType)
		{
			lock (messageSubscribersSync)
			{
				return messageSubscribers.TryGetValue(messageType, out HashSet<ITvFeedClient> messages) ? messages.ToList() : new List<ITvFeedClient>();
			}
		}

		/// <summary>
		/// Returns a new dictionary with new sets holding the same client references, so the caller
		/// can read it without holding the lock.
		/// </summary>
		internal Dictionary<MessageType, HashSet<ITvFeedClient>> GetAllSubscriptions()
		{
			lock (messageSubscribersSync)
			{
				Dictionary<MessageType, HashSet<ITvFeedClient>> result = new Dictionary<MessageType, HashSet<ITvFeedClient>>();
				foreach (KeyValuePair<MessageType, HashSet<ITvFeedClient>> pair in messageSubscribers)
				{
					result[pair.Key] = new HashSet<ITvFeedClient>(messageSubscribers[pair.Key]);
				}

				return result;
			}
		}

#endregion
	}
}
