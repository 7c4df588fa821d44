/*
 * Keeps a basketball game's play-by-play as an aggregated value: a log of game actions addressed
 * by id, plus a lookup of each team's active players by player id. Callers add, insert, move, edit
 * and remove actions by id. Child actions sit both under their parent and in the log. Shots carry
 * running scores, which RecalculateScores rebuilds in log order after removals and moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay
{
	public class PlayByPlayValue : AggregatedValueBase
	{
		private static readonly ILogger Logger = LoggerManager.GetLogger<PlayByPlayValue>();

		private readonly GameActionCollection actionsLog;

		private Dictionary<int, Player> team1Players;
		private Dictionary<int, Player> team2Players;

		internal GameRulesInfoDto GameRules { get; set; }
		internal Player JumpBallTeam1Player { get; set; }
		internal Player JumpBallTeam2Player { get; set; }
		internal LicenseOptionsDto LicenseOptions { get; set; }

		public PlayByPlayValue()
		{
			actionsLog = new GameActionCollection();
			
			team1Players = new Dictionary<int, Player>();
			team2Players = new Dictionary<int, Player>();
		}

		public override void StartRebootstrapping()
		{
			// Clearing first lets the re-bootstrap rebuild the log and rosters from an empty
			// state.
			Clear();

			base.StartRebootstrapping();
		}

		/// <summary>
		/// Replaces one team's roster with its active players only, and ToDictionary throws on a
		/// duplicate PlayerId. That team's existing actions then point to the new Player objects,
		/// or to null if their player is no longer listed.
		/// </summary>
		internal void SetupTeamPlayers(TeamIdDto teamId, PlayerInfoDto[] players)
		{
			if (teamId == TeamIdDto.Team1)
			{
				team1Players = players
					.Where(p => p.IsActive)
					.ToDictionary(p => p.PlayerId, p => new Player(p));
			}
			else if (teamId == TeamIdDto.Team2)
			{
				team2Players = players
					.Where(p => p.IsActive)
					.ToDictionary(p => p.PlayerId, p => new Player(p));
			}

			foreach (var gameAction in actionsLog)
			{
				if (gameAction.TeamId == teamId && gameAction.Player != null)
				{
					gameAction.Player = GetPlayer(teamId, gameAction.Player.Id);
				}
			}
		}

		internal Player GetPlayer(TeamIdDto teamId, int playerId)
		{
			// Any team id other than Team1 reads the Team2 roster. A missing player is logged, and
			// null is returned.
			var players = teamId == TeamIdDto.Team1 ? team1Players : team2Players;
			if (!players.TryGetValue(playerId, out var player))
			{
				Logger.Warn("Player #{0} not found in the {1}.", playerId, teamId);
			}

			return player;
		}

		internal IEnumerable<GameAction> Filter(bool onlyScoringActions, TimeSpan fromMatchTime, TimeSpan toMatchTime)
		{
			var filtered = new List<GameAction>();

			// This relies on the log being in match-time order: leading actions before
			// fromMatchTime are skipped, and the walk stops at the first action later than
			// toMatchTime.
			var actions = actionsLog
				.SkipWhile(a => a.Time.MatchTime < fromMatchTime)
				.TakeWhile(a => a.Time.MatchTime <= toMatchTime);

			if (onlyScoringActions)
			{
				actions = actions
					.OfType<Shot>()
					.Where(s => s.Succeeded);
			}

			foreach (var action in actions)
			{
				if (action.ShouldAppearInPlayByPlay)
				{
					filtered.Add(action);
				}

				// Only the full view lists child actions, placing each right after its parent.
				if (!onlyScoringActions)
				{
					filtered.AddRange(action.GetChildren().Where(a => a.ShouldAppearInPlayByPlay));
				}
			}

			return filtered;
		}

		internal TGameAction FindGameAction<TGameAction>(Func<TGameAction, bool> filter)
			where TGameAction : GameAction
		{
			return actionsLog.OfType<TGameAction>().FirstOrDefault(filter);
		}

		internal TGameAction GetGameAction<TGameAction>(int id) 
			where TGameAction : GameAction
		{
			return (TGameAction) actionsLog[id];
		}

		internal GameAction GetNextGameAction(int id)
		{
			return actionsLog.Next(id);
		}

		internal TGameAction FindPreviousGameAction<TGameAction>(int id) 
			where TGameAction : GameAction
		{
			// Skip(1) drops the first item the reverse walk yields, so that item is never
			// returned.
			return actionsLog.ReverseEnumerateFrom(id)
				.Skip(1)
				.OfType<TGameAction>()
				.FirstOrDefault();
		}

		internal void AddGameAction(GameAction gameAction)
		{
			actionsLog.Add(gameAction);
		}

		internal void AddChildGameAction(GameAction gameAction, int parentId)
		{
			// The child is linked to its parent and also stored in the log, so it can be looked up
			// by its own id.
			actionsLog[parentId].AddChild(gameAction);
			actionsLog.Add(gameAction);
		}

		internal void AddChildGameActionToFront(GameAction gameAction, int parentId)
		{
			actionsLog[parentId].AddChildToFront(gameAction);
			actionsLog.Add(gameAction);
		}

		internal void InsertGameAction(GameAction gameAction, int relevantToActionId, bool insertBefore)
		{
			if (insertBefore)
			{
				actionsLog.AddBefore(relevantToActionId, gameAction);
			}
			else
			{
				actionsLog.AddAfter(relevantToActionId, gameAction);
			}
		}

		internal void EditGameAction<TGameAction>(int id, Action<TGameAction> updater) 
			where TGameAction : GameAction
		{
			var gameAction = GetGameAction<TGameAction>(id);
			updater(gameAction);
		}

		internal void AssignPlayer(int gameActionId, int? playerId)
		{
			var gameAction = actionsLog[gameActionId];
			// A null playerId clears the player. An id missing from the team's roster also leaves
			// null, after a warning.
			gameAction.Player = playerId != null ? GetPlayer(gameAction.TeamId, playerId.Value) : null;
		}

		internal void RemoveGameAction(int id)
		{
			if (!actionsLog.TryGetItem(id, out var gameAction))
			{
				return;
			}

			// A made shot is marked missed and the scores are recalculated while it is still in
			// the log, because RecalculateScores starts its walk at this id.
			if (gameAction is Shot shot && shot.Succeeded)
			{
				shot.Succeeded = false;
				RecalculateScores(shot.Id);
			}

			// Child ids are copied into an array first, since each recursive removal detaches that
			// child from this action. Children are removed before their parent.
			var childrenActionIds = gameAction.GetChildren().Select(c => c.Id).ToArray();
			if (childrenActionIds.Any())
			{
				foreach (var childActionId in childrenActionIds)
				{
					RemoveGameAction(childActionId);
				}
			}

			// Removing a block clears the blocked flag on its field goal.
			if (gameAction is Block block)
			{
				block.FieldGoal.IsBlocked = false;
			}
			
			actionsLog.Remove(id);

			var parent = gameAction.GetParent();
			parent?.RemoveChild(gameAction.Id);
		}

		internal void RecalculateScores(int fromShotId)
		{
			var fromShot = FindPreviousGameAction<Shot>(fromShotId);

			// The starting score comes from the nearest earlier shot, or 0-0 if there is none.
			// Example: from 10-8, a Team1 shot with MadePoints 3 gives 13-8, then a Team2 shot
			// with MadePoints 2 gives 13-10.
			var team1PrevScore = fromShot?.Team1Score ?? 0;
			var team2PrevScore = fromShot?.Team2Score ?? 0;

			foreach (var action in actionsLog.EnumerateFrom(fromShotId).OfType<Shot>())
			{
				action.Team1Score = team1PrevScore + (action.TeamId == TeamIdDto.Team1 ? action.MadePoints : 0);
				action.Team2Score = team2PrevScore + (action.TeamId == TeamIdDto.Team2 ? action.MadePoints : 0);

				team1PrevScore = action.Team1Score;
				team2PrevScore = action.Team2Score;
			}
		}

		internal void MoveGameActions(int[] gameActionIds, int targetGameActionId)
		{

			actionsLog.MoveGameActions(gameActionIds, targetGameActionId);

			// Recalculation restarts at the first action of the log, which covers moved shots
			// and every shot between their old and new positions.
			var firstMovedAction = actionsLog.First();

			RecalculateScores(firstMovedAction.Id);
		}

		public void Clear()
		{
			actionsLog.Clear();
			
			team1Players.Clear();
			team2Players.Clear();

			GameRules = null;
			JumpBallTeam1Player = null;
			JumpBallTeam2Player = null;
			LicenseOptions = null;
		}
	}
}
