/*
 * Maintains one PlayersOnCourtValue per fixture, fed by live basketball events, and answers lineup
 * queries against it: players on court at a given game action, period starters, playing stats over
 * a match-time range and rotations per team. The constructor routes each subscribed event type to
 * an ApplyEvent overload. Starters, substitution groups and game rules change the lineup state.
 * Registered actions are appended to the action sequence, inserted actions are placed at a
 * relative position, and follow-up actions are linked to another action. Every read and write
 * fetches the fixture's value through GetOrCreateAggregatedValue and locks on that instance, so
 * queries and event updates for one fixture run one at a time while different fixtures proceed
 * independently.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator
{
	/// <summary>
	/// Keyed by fixture id through the base aggregator; all per-fixture state lives in
	/// PlayersOnCourtValue, and this class only routes events and queries to it under a lock.
	/// </summary>
	public class PlayersOnCourtReadModelAggregator : AltavelReadModelAggregator<PlayersOnCourtValue>
	{
		/// <summary>
		/// Each Register call binds a DTO type to the ApplyEvent overload chosen by C# overload
		/// resolution, so a new event type needs both a registration here and a matching overload
		/// below.
		/// </summary>
		public PlayersOnCourtReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
		{
			Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
			Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
			Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
			Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);
			Dispatcher.Register<ShotInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
			Dispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);
		}

		/// <summary>
		/// Resolves the lineup as of the given game action id. Both teams come back in one
		/// dictionary of int arrays keyed by team.
		/// </summary>
		public Dictionary<TeamIdDto, int[]> GetPlayersOnCourt(string fixtureId, int gameActionId)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			// Locking the same instance that event handlers lock keeps a query from reading the
			// value while an event is half applied.
			lock (aggrValue)
			{
				return aggrValue.GetPlayersOnCourt(gameActionId);
			}
		}

		public Dictionary<TeamIdDto, int[]> GetPeriodStarters(string fixtureId, Period period)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				return aggrValue.GetPeriodStarters(period);
			}
		}

		public PlayingStats GetPlayersPlayingStats(string fixtureId, MatchTimeRange timeRange)
		{
			// Only the range and its To end are required here; From is not checked at this level.
			Guard.ArgumentNotNull(timeRange, nameof(timeRange));
			Guard.ArgumentNotNull(timeRange.To, nameof(timeRange.To));

			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				return aggrValue.GetPlayingStats(timeRange);
			}
		}

		public IEnumerable<RotationIntervalWithSub> GetRotations(string fixtureId, TeamIdDto teamId)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				return aggrValue.GetRotations(teamId);
			}
		}

		/// <summary>
		/// Does nothing after a rebootstrap; the rebuilt value is used as the base class leaves it.
		/// </summary>
		protected override void AfterRebootstrap(string fixtureId, PlayersOnCourtValue aggregatedValue)
		{
		}

		/// <summary>
		/// Clear empties the existing instance in place, so the object that other threads lock on
		/// for this fixture stays the same.
		/// </summary>
		private void ApplyEvent(FixtureClearedEventDto @event)
		{
			OnEvent(@event, value =>
			{
				value.Clear();
			});
		}

		/// <summary>
		/// The rules are stored on the value as given; no other handler here reads them.
		/// </summary>
		private void ApplyEvent(GameRulesUpdatedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.GameRules = @event.GameRules;
				});
		}

		/// <summary>
		/// Update and edit both replace the starters of both teams in a single call, so a partial
		/// edit must still carry the full starting five of each team.
		/// </summary>
		private void ApplyEvent(StartingFiveUpdatedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive);
				});
		}

		private void ApplyEvent(StartingFiveEditedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive);
				});
		}

		/// <summary>
		/// A registered group is appended at its game time; the inserted variant below also passes
		/// a relative position instead of appending.
		/// </summary>
		private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.AddSubstitutionGroup(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions);
				});
		}

		private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.InsertSubstitutionGroup(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions, @event.Position);
				});
		}

		/// <summary>
		/// Added, modified and deleted substitutions of one group are handed over together and
		/// applied under a single lock, so no query sees the group half edited.
		/// </summary>
		private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.EditSubstitutionGroup(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.AddedSubstitutions, @event.ModifiedSubstitutions, @event.DeletedSubstitutionIds);
				});
		}

		/// <summary>
		/// Top-level actions are recorded with their id and game time so lineup lookups by game
		/// action id have a place in the sequence to resolve against.
		/// </summary>
		private void ApplyEvent(JumpBallRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(TimeoutRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(TurnoverRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(FoulRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(FieldGoalRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		private void ApplyEvent(FreeThrowRegisteredEventDto @event)
		{
			AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);
		}

		/// <summary>
		/// Argument order is reversed compared with the handlers below: the won and lost jump ball
		/// ids are passed as the child ids and this event's own GameActionId as their parent. Each
		/// call takes the lock separately, so a query can run between them.
		/// </summary>
		private void ApplyEvent(JumpBallRecoveredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.JumpBallWonId, @event.GameActionId);
			AddChildGameAction(@event.FixtureId, @event.JumpBallLostId, @event.GameActionId);
		}

		private void ApplyEvent(StealRegisteredEventDto @event)
		{
			// The steal becomes a child of the turnover it caused; the rebound, block, assist,
			// foul-on, offensive-foul turnover and auto-rebound handlers below follow the same
			// child-then-parent order.
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.TurnoverId);
		}

		private void ApplyEvent(ReboundRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.ShotId);
		}

		private void ApplyEvent(BlockRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FieldGoalId);
		}

		private void ApplyEvent(AssistRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.ShotId);
		}

		private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FoulId);
		}

		private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FreeThrowId);
		}

		private void ApplyEvent(FoulOnRegisteredEventDto @event)
		{
			AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FoulId);
		}

		/// <summary>
		/// Deletion goes through OnEvent, so it is serialised with every other update to the same
		/// fixture.
		/// </summary>
		private void ApplyEvent(GameActionRemovedEventDto @event)
		{
			OnEvent(@event,
				value =>
				{
					value.DeleteGameAction(@event.GameActionId);
				});
		}

		private void ApplyEvent(GameActionsMovedEventDto @event)
		{
			// The listed event ids are handed over together with the id they are to follow, so the
			// whole move is applied under one lock.
			OnEvent(@event, value =>
			{
				value.MoveGameActions(@event.TargetEventIdToInsertAfter, @event.GameEventIds);
			});
		}

		/// <summary>
		/// Inserted actions carry a relative position instead of being appended, so later
		/// corrections land at the right point in the sequence.
		/// </summary>
		private void ApplyEvent(TimeoutInsertedEventDto @event)
		{
			InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);
		}

		private void ApplyEvent(TurnoverInsertedEventDto @event)
		{
			InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);
		}

		private void ApplyEvent(ShotInsertedEventDto @event)
		{
			InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);
		}

		private void ApplyEvent(FoulInsertedEventDto @event)
		{
			InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);
		}

		/// <summary>
		/// Shared by all the registered top-level actions: look up the fixture's value, then append
		/// under its lock.
		/// </summary>
		private void AddGameAction(string fixtureId, int gameActionId, GameActionTimeInfoDto time)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				aggrValue.AddGameAction(gameActionId, time);
			}
		}

		private void InsertGameAction(string fixtureId, int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto time)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				aggrValue.InsertGameAction(gameActionId, position, time);
			}
		}

		/// <summary>
		/// The parent id is the action the new one attaches to, for example the turnover for a
		/// steal.
		/// </summary>
		private void AddChildGameAction(string fixtureId, int gameActionId, int parentActionId)
		{
			var aggrValue = GetOrCreateAggregatedValue(fixtureId);

			lock (aggrValue)
			{
				aggrValue.AddChildGameAction(gameActionId, parentActionId);
			}
		}

		/// <summary>
		/// General path for handlers that need more than a single value call; the updater runs
		/// inside the fixture lock and must not block for long, since queries on that fixture wait
		/// for it.
		/// </summary>
		private void OnEvent(EventDto @event, Action<PlayersOnCourtValue> updater)
		{
			var aggrValue = GetOrCreateAggregatedValue(@event.FixtureId);

			lock (aggrValue)
			{
				updater(aggrValue);
			}
		}
	}
}
