/*
 * Tracks, for each fixture, which goalie each team has on the ice. It builds this from roster and
 * starting-lineup events and from action-log add, update and delete notifications.
 * GoaliesOnIceValue holds each team's goalie roster and starting goalie, plus an ordered list of
 * actions. Goalies at any action are found by replaying substitutions over the starters. After
 * each change the aggregator mutates the value, then recomputes. It raises a current-goalies event
 * when the starters or a substitution change, and per-action events for non-substitution actions
 * whose goalies changed. SetPlayers must run for a team before SetStarters, which picks the
 * starter by membership in that roster.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce
{
	/// <summary>
	/// Snapshot of one goalie id per team, compared by value through the two team ids only.
	/// </summary>
	public class GoaliesOnIce : Equatable
	{
		public IReadOnlyDictionary<TeamId, Guid?> Goalies { get; }
		/// <summary>
		/// A team missing from the dictionary reads as null, the same as a team mapped to null, so
		/// both compare equal.
		/// </summary>
		public Guid? TeamOneGoalieId => Goalies.ContainsKey(TeamId.TeamOne) ? Goalies[TeamId.TeamOne] : (Guid?) null;
		public Guid? TeamTwoGoalieId => Goalies.ContainsKey(TeamId.TeamTwo) ? Goalies[TeamId.TeamTwo] : (Guid?) null;

		public GoaliesOnIce(IReadOnlyDictionary<TeamId, Guid?> goalies)
		{
			// The copy matters because GetGoaliesOnIceForNonSubstitutionActions wraps a dictionary
			// it keeps mutating; without it, earlier snapshots would change as later substitutions
			// are replayed.
			Goalies = new ReadOnlyDictionary<TeamId,Guid?>(goalies.ToDictionary(x => x.Key, x => x.Value));
		}

		protected override IEnumerable<object> GetEqualityComponents()
		{
			yield return TeamOneGoalieId;
			yield return TeamTwoGoalieId;
		}
	}

	public class GoaliesOnIceAggregator : ReadModelAggregatorBase<GoaliesOnIceValue>
	{
		public event EventHandler<GoaliesOnIceUpdatedEventArgs> CurrentGoaliesOnIceUpdated;
		public event EventHandler<GoaliesOnIceForActionUpdatedEventArgs> GoaliesOnIceForActionUpdated;

		/// <summary>
		/// Goalie state follows the order of actions kept by the given ActionLogAggregator, so the
		/// value's action list mirrors that log through these three handlers.
		/// </summary>
		public GoaliesOnIceAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator) : base(eventStreamSubscriber)
		{
			Dispatcher.Register<TeamPlayersUpdatedEvent>(this, Handle);
			Dispatcher.Register<StartingLineupsSetEvent>(this, Handle);

			actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAdded;
			actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
			actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
		}

		/// <summary>
		/// Goalies at an action are found by walking back from it through earlier substitutions,
		/// falling back to the starters.
		/// </summary>
		public GoaliesOnIce GetGoaliesOnIceForAction(string fixtureId, Guid actionId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetGoaliesOnIce(actionId);
		}

		public IReadOnlyDictionary<Guid, GoaliesOnIce> GetGoaliesOnIceForNonSubstitutionActions(string fixtureId)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetGoaliesOnIceForNonSubstitutionActions();
		}

		public GoaliesOnIce GetGoaliesOnIceForSpecificTime(string fixtureId, Guid periodId, TimeSpan gameClock)
		{
			return GetOrCreateAggregatedValue(fixtureId).GetGoaliesOnIceForSpecificTime(periodId, gameClock);
		}

		protected override GoaliesOnIceValue CreateAggregatedValue(string fixtureId) => new GoaliesOnIceValue(fixtureId);

		protected override void AfterRebootstrap(string fixtureId, GoaliesOnIceValue aggregatedValue)
		{
		}
			
		private void Handle(TeamPlayersUpdatedEvent @event)
		{
			var value = GetOrCreateAggregatedValue(@event.FixtureId);
			value.SetPlayers(TeamId.TeamOne, @event.TeamOnePlayers);
			value.SetPlayers(TeamId.TeamTwo, @event.TeamTwoPlayers);
		}

		/// <summary>
		/// Both teams are set before raising, so GetGoaliesOnIce holds a key for each team from
		/// startingGoalies and the indexers below find them.
		/// </summary>
		private void Handle(StartingLineupsSetEvent @event)
		{
			var value = GetOrCreateAggregatedValue(@event.FixtureId);
			value.SetStarters(TeamId.TeamOne, @event.TeamOneLineup);
			value.SetStarters(TeamId.TeamTwo, @event.TeamTwoLineup);

			var goaliesOnIce = value.GetGoaliesOnIce();
			RaiseCurrentGoaliesOnIceUpdated(@event.FixtureId, @event.Metadata.CorrelationId, goaliesOnIce.Goalies[TeamId.TeamOne], goaliesOnIce.Goalies[TeamId.TeamTwo]);
		}

		/// <summary>
		/// Substitutions change the current goalies, so only they raise the current-goalies event.
		/// Every addition can shift later snapshots, and the newly added action is itself new to
		/// the snapshot, so the per-action diff is always raised.
		/// </summary>
		private void ActionLogAggregatorOnActionAdded(object sender, ActionLogAddedAfterEventArgs e)
		{
			var value = GetOrCreateAggregatedValue(e.FixtureId);

			if (e.GameAction.Type == ActionType.Substitution)
			{
				value.AddSubstitution(e.AfterId, (SubstitutionAction) e.GameAction);

				var goaliesOnIce = value.GetGoaliesOnIce();
				RaiseCurrentGoaliesOnIceUpdated(e.FixtureId, e.CorrelationId, goaliesOnIce.TeamOneGoalieId, goaliesOnIce.TeamTwoGoalieId);
			}
			else
			{
				value.AddNonSubstitution(e.AfterId, (GameAction) e.GameAction);
			}
			RaiseGoaliesOnIceForActionUpdated(e.FixtureId, e.CorrelationId, value.GetActionsWithUpdatedGoaliesOnIce(), e.ActionChangedTime);
		}

		/// <summary>
		/// Only substitution updates are handled; an updated non-substitution action keeps the
		/// period and clock it was added with.
		/// </summary>
		private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
		{
			if (e.GameAction.Type == ActionType.Substitution)
			{
				var value = GetOrCreateAggregatedValue(e.FixtureId);
				// Only team and incoming player are refreshed; the stored period and game clock
				// stay as they were added.
				value.UpdateSubstitution((SubstitutionAction) e.GameAction);
				RaiseGoaliesOnIceForActionUpdated(e.FixtureId, e.CorrelationId, value.GetActionsWithUpdatedGoaliesOnIce(), e.ActionChangedTime);

				var goaliesOnIce = value.GetGoaliesOnIce();
				RaiseCurrentGoaliesOnIceUpdated(e.FixtureId, e.CorrelationId, goaliesOnIce.TeamOneGoalieId, goaliesOnIce.TeamTwoGoalieId);
			}
		}

		private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
		{
			var value = GetOrCreateAggregatedValue(e.FixtureId);
			// Removing first means the recomputed snapshot no longer holds the action; a removed
			// action never appears in the diff, so no per-action event is raised for it.
			value.RemoveGameAction(e.GameAction.Id);

			if (e.GameAction.Type == ActionType.Substitution)
			{
				var goaliesOnIce = value.GetGoaliesOnIce();
				RaiseCurrentGoaliesOnIceUpdated(e.FixtureId, e.CorrelationId, goaliesOnIce.TeamOneGoalieId, goaliesOnIce.TeamTwoGoalieId);
			}
				
			RaiseGoaliesOnIceForActionUpdated(e.FixtureId, e.CorrelationId, value.GetActionsWithUpdatedGoaliesOnIce(), e.ActionChangedTime);
		}

		private void RaiseCurrentGoaliesOnIceUpdated(string fixtureId, Guid correlationId, Guid? teamOneGoalieId, Guid? teamTwoGoalieId)
		{
			CurrentGoaliesOnIceUpdated?.Invoke(this,
				new GoaliesOnIceUpdatedEventArgs(fixtureId, correlationId, teamOneGoalieId, teamTwoGoalieId));
		}

		/// <summary>
		/// One event per changed action, all sharing the same change time and correlation id.
		/// </summary>
		private void RaiseGoaliesOnIceForActionUpdated(string fixtureId, Guid correlationId, Dictionary<Guid, GoaliesOnIce> goaliesForActions, DateTime goalieChangeTime)
		{
			foreach (var actionIdToGoaliesKvp in goaliesForActions)
			{
				GoaliesOnIceForActionUpdated?.Invoke(this,
					new GoaliesOnIceForActionUpdatedEventArgs(fixtureId, correlationId, actionIdToGoaliesKvp.Key, actionIdToGoaliesKvp.Value, goalieChangeTime));
			}
		}
	}

	public class GoaliesOnIceForActionUpdatedEventArgs : EventArgs
	{
		public GoaliesOnIceForActionUpdatedEventArgs(string fixtureId, Guid correlationId, Guid aggregateId, GoaliesOnIce goalies, DateTime goalieChangeTime)
		{
			FixtureId = fixtureId;
			CorrelationId = correlationId;
			AggregateId = aggregateId;
			Goalies = goalies;
			GoalieChangeTime = goalieChangeTime;
		}

		public string FixtureId { get; }
		public Guid CorrelationId { get; }
		/// <summary>
		/// Carries the id of the non-substitution action the goalies belong to.
		/// </summary>
		public Guid AggregateId { get; }
		public GoaliesOnIce Goalies { get; }
		public DateTime GoalieChangeTime { get; }
	}

	public class GoaliesOnIceUpdatedEventArgs : EventArgs
	{
		public GoaliesOnIceUpdatedEventArgs(string fixtureId, Guid correlationId, Guid? teamOneGoalieId, Guid? teamTwoGoalieId)
		{
			FixtureId = fixtureId;
			CorrelationId = correlationId;
			TeamOneGoalieId = teamOneGoalieId;
			TeamTwoGoalieId = teamTwoGoalieId;
		}

		public string FixtureId { get; }
		public Guid CorrelationId { get; }
		public Guid? TeamOneGoalieId { get; }
		public Guid? TeamTwoGoalieId { get; }
	}

	/// <summary>
	/// Per-fixture state; rebuilt from scratch when rebootstrapping starts.
	/// </summary>
	public class GoaliesOnIceValue : QuadeTra.LiveStats.Aggregation.AggregatedValueBase
	{
		
		/// <summary>
		/// Per team, only players with the goalie position, keyed by player id and stored as
		/// copies.
		/// </summary>
		private Dictionary<TeamId, Dictionary<Guid, Player>> goalies;
		private Dictionary<TeamId, Guid?> startingGoalies;
		/// <summary>
		/// Substitution and non-substitution items in action-log order; all goalie lookups replay
		/// this list.
		/// </summary>
		private KeyedList<Guid, GoalieSubstitutionItem> actions;
		/// <summary>
		/// Snapshot from the previous diff, used to report only non-substitution actions whose
		/// goalies changed.
		/// </summary>
		private Dictionary<Guid, GoaliesOnIce> goaliesForActions;

		/// <summary>
		/// Non-substitution items leave TeamId and GoalieId null; only period and clock are kept,
		/// for time lookups.
		/// </summary>
		private class GoalieSubstitutionItem : IIdentifiable<Guid>
		{
			public Guid Id { get; private set; }
			public bool IsSubstitution { get; private set; }
			public TeamId? TeamId { get; set; }
			public Guid? GoalieId { get; set; }
			public Guid? PeriodId { get; set; }
			public TimeSpan GameClock { get; set; }

			public static GoalieSubstitutionItem CreateForSubstitution(Guid actionId, TeamId teamId, Guid? goalieId, Guid? periodId, TimeSpan gameClock)
			{
				return new GoalieSubstitutionItem
				{
					Id = actionId,
					TeamId = teamId,
					GoalieId = goalieId,
					IsSubstitution = true,
					PeriodId = periodId,
					GameClock = gameClock
				};
			}

			public static GoalieSubstitutionItem CreateForNonSubstitution(Guid actionId, Guid? periodId, TimeSpan gameClock)
			{ 
				return new GoalieSubstitutionItem
				{
					Id = actionId,
					IsSubstitution = false,
					PeriodId = periodId,
					GameClock = gameClock
				};

			}
		}


		public GoaliesOnIceValue(string fixtureId)
		{
			FixtureId = fixtureId;
			Initialize();
		}

		/// <summary>
		/// Replaces the team's roster outright. ToDictionary throws if two goalies share an id.
		/// </summary>
		public void SetPlayers(TeamId teamId, IEnumerable<Player> players)
		{
			var goaliesDictionary = players
				.Where(x => x.Position == PlayerPosition.Goalie)
				.Select(x=>x.Copy()).ToDictionary(x=>x.Id, x=>x);

			goalies[teamId] = goaliesDictionary;
		}

		/// <summary>
		/// Takes the first lineup id found in the team's goalie roster. It throws if SetPlayers
		/// never ran for the team or the lineup holds no goalie.
		/// </summary>
		public void SetStarters(TeamId teamId, IEnumerable<Guid> lineup)
		{
			var goalyId = lineup.First(x => goalies[teamId].ContainsKey(x));
			startingGoalies[teamId] = goalyId;
		}

		public void AddNonSubstitution(Guid? previousActionId, GameAction gameAction)
		{
			var goalieSubstitutionItem = GoalieSubstitutionItem.CreateForNonSubstitution(gameAction.Id, gameAction.PeriodId, gameAction.GameClock);
			AddAction(previousActionId, goalieSubstitutionItem);
		}

		public void AddSubstitution(Guid? previousActionId, SubstitutionAction gameAction)
		{
			var goalieSubstitutionItem = GoalieSubstitutionItem.CreateForSubstitution(gameAction.Id, gameAction.TeamId, gameAction.PlayerIn, gameAction.PeriodId, gameAction.GameClock);
			AddAction(previousActionId, goalieSubstitutionItem);
		}

		/// <summary>
		/// A null previous id appends to the end; otherwise the item goes through AddAfter with
		/// that id.
		/// </summary>
		private void AddAction(Guid? previousActionId, GoalieSubstitutionItem action)
		{
			if (previousActionId is null)
			{
				actions.Add(action);
			}
			else
			{
				actions.AddAfter(previousActionId.Value, action);
			}
		}

		public void UpdateSubstitution(SubstitutionAction gameAction)
		{
			var action = actions[gameAction.Id];
			action.GoalieId = gameAction.PlayerIn;
			action.TeamId = gameAction.TeamId;
		}

		public void RemoveGameAction(Guid gameActionId)
		{
			actions.Remove(gameActionId);
		}

		/// <summary>
		/// An action counts as updated if it is new or its snapshot differs from the stored one.
		/// Example: stored {A:(g1,g2)}; a substitution for team one to g3 is inserted before A, and
		/// B is added. The result holds A:(g3,g2) and B, and the stored snapshot is replaced.
		/// </summary>
		public Dictionary<Guid, GoaliesOnIce> GetActionsWithUpdatedGoaliesOnIce()
		{
			var goaliesForNonSubActions = GetGoaliesOnIceForNonSubstitutionActions();

			var updatedGoaliesOnIce = goaliesForNonSubActions
				.Where(x=> !goaliesForActions.ContainsKey(x.Key) || goaliesForActions[x.Key] != x.Value).ToDictionary(x=>x.Key, x=>x.Value);
			goaliesForActions = goaliesForNonSubActions;
			return updatedGoaliesOnIce;
		}

		/// <summary>
		/// Replays the list from the starting goalies. Example: starters team one g1, team two g2;
		/// actions [X, Sub team one→g3, Y] give X:(g1,g2) and Y:(g3,g2). A substitution item with
		/// no team is recorded like a non-substitution.
		/// </summary>
		public Dictionary<Guid, GoaliesOnIce> GetGoaliesOnIceForNonSubstitutionActions()
		{
			var goaliesPerAction = new Dictionary<Guid, GoaliesOnIce>();
			var currentGoalies = new Dictionary<TeamId, Guid?>();

			foreach (var kvp in startingGoalies)
			{
				currentGoalies[kvp.Key] = kvp.Value;
			}

			foreach (var action in actions)
			{
				if (action.IsSubstitution && action.TeamId != null)
				{
					// A null incoming player leaves the team with a null goalie from here on.
					currentGoalies[action.TeamId.Value] = action.GoalieId;
				}
				else
				{
					goaliesPerAction[action.Id] = new GoaliesOnIce(new ReadOnlyDictionary<TeamId, Guid?>(currentGoalies));
				}
			}

			return goaliesPerAction;
		}

		/// <summary>
		/// Uses the last action in the list; with no actions the result is just the starters.
		/// </summary>
		public GoaliesOnIce GetGoaliesOnIce()
		{
			return GetGoaliesOnIce(actions.Last?.Id);
		}

		/// <summary>
		/// Keeps the most recent substitution per team while walking back, and stops once both
		/// teams are found. Teams without one take their starter; a team with no starter set is
		/// absent and reads as null.
		/// </summary>
		public GoaliesOnIce GetGoaliesOnIce(Guid? actionId)
		{
			var goalies = new Dictionary<TeamId, Guid?>();

			if (actionId != null)
			{
				foreach (var action in actions.ReverseEnumerateFrom(actionId.Value).Where(x => x.IsSubstitution))
				{
					if (action.TeamId != null)
					{
						if (!goalies.ContainsKey(action.TeamId.Value))
						{
							goalies.Add(action.TeamId.Value, action.GoalieId);
							if (goalies.Count == 2)
							{
								break;
							}
						}
					}
				}
			}
			

			foreach (var teamGoalieKvp in startingGoalies)
			{
				if (!goalies.ContainsKey(teamGoalieKvp.Key))
				{
					goalies[teamGoalieKvp.Key] = teamGoalieKvp.Value;
				}
			}

			return new GoaliesOnIce(new ReadOnlyDictionary<TeamId, Guid?>(goalies));
		}

		private void Initialize()
		{
			goalies = new Dictionary<TeamId, Dictionary<Guid, Player>>();
			startingGoalies = new Dictionary<TeamId, Guid?>();
			actions = new KeyedList<Guid, GoalieSubstitutionItem>();
			goaliesForActions = new Dictionary<Guid, GoaliesOnIce>();
		}

		/// <summary>
		/// Clears rosters, starters, actions and the last snapshot so the fixture can be rebuilt
		/// from replayed events.
		/// </summary>
		public override void StartRebootstrapping()
		{
			base.StartRebootstrapping();
			Initialize();
		}

		/// <summary>
		/// Picks the last item, in list order, in the given period whose clock is at or above
		/// gameClock. If none matches, the null id yields the starting goalies only, even when
		/// earlier periods had substitutions.
		/// </summary>
		public GoaliesOnIce GetGoaliesOnIceForSpecificTime(Guid periodId, TimeSpan gameClock)
		{
			var goalieSubstitutionItem = actions.LastOrDefault(x => x.PeriodId == periodId && x.GameClock >= gameClock);
			
			var goaliesOnIce = GetGoaliesOnIce(goalieSubstitutionItem?.Id);
			return goaliesOnIce;
		}
	}
}
