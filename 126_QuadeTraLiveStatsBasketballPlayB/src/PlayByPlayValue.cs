/*
 * Keeps one game's ordered log of play-by-play actions, both teams' active rosters, period
 * progress and game rules. It also provides the operations that add, insert, move, edit, remove
 * and filter actions. Actions are reached by id through the log, and a child action is both
 * attached to its parent and stored in the log. Removals and moves call RecalculateScores, so each
 * shot's running Team1Score and Team2Score stay in line with the shots before it. Rosters may
 * arrive after actions, and in that case existing actions are pointed at the new Player objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay
{
    public class PlayByPlayValue : AggregatedValueBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<PlayByPlayValue>();
        
        private readonly GameActionCollection actionsLog;
        /// <summary>
        /// Keyed by player id and replaced wholesale by SetupTeamPlayers.
        /// </summary>
        private Dictionary<int, Player> team1Players;
        private Dictionary<int, Player> team2Players;
        /// <summary>
        /// StartPeriod sets this field, and FinishPeriod and FinishMatch read it. Those two
        /// therefore record the last started period, or null if no period was started.
        /// </summary>
        private Period currentPeriod;

        internal GameRulesInfoDto GameRules { get; set; }
        internal Player JumpBallTeam1Player { get; set; }
        internal Player JumpBallTeam2Player { get; set; }

        internal List<Period> FinishedPeriods { get; }
        internal Period EndOfMatchPeriod { get; private set; }

        public PlayByPlayValue()
        {
            actionsLog = new GameActionCollection();
            team1Players = new Dictionary<int, Player>();
            team2Players = new Dictionary<int, Player>();
            FinishedPeriods = new List<Period>();
        }

        /// <summary>
        /// Clears all state before the base rebootstrap begins, so the rebuild starts from an empty
        /// log and empty rosters.
        /// </summary>
        public override void StartRebootstrapping()
        {
            Clear();
            base.StartRebootstrapping();
        }
        
        internal void SetupTeamPlayers(TeamIdDto teamId, PlayerInfoDto[] players)
        {
            if (teamId == TeamIdDto.Team1)
            {
                // Only active players are kept, so actions naming inactive ones later resolve to a
                // null player. ToDictionary throws if two active players share an id.
                team1Players = players.Where(p => p.IsActive).ToDictionary(p => p.PlayerId, p => new Player(p));
            }
            else if (teamId == TeamIdDto.Team2)
            {
                team2Players = players.Where(p => p.IsActive).ToDictionary(p => p.PlayerId, p => new Player(p));
            }

            foreach (var action in actionsLog)
            {
                RefreshPlayer(action); // To propagate player's information to actions that were picked up before setup team's players.
            }
        }

        /// <summary>
        /// Looks the player up again by team and id in the current rosters, so a player missing
        /// from the new roster becomes null. Children are refreshed recursively.
        /// </summary>
        private void RefreshPlayer(GameAction action)
        {
            if (action.Player != null) 
            { 
                action.Player = GetPlayer(action.TeamId, action.Player.Id);
            }

            var children = action.GetChildren();
            if (children == null)
            {
                return;
            }

            foreach (var child in children)
            {
                RefreshPlayer(child);
            }
        }

        internal Player GetPlayer(TeamIdDto teamId, int? playerId)
        {
            // Any team other than Team1 reads the Team2 roster.
            var players = teamId == TeamIdDto.Team1 ? team1Players : team2Players;
            
            Player player = null;
            // A null id returns null without logging. An unknown id logs a warning and also
            // returns null.
            if (playerId != null && !players.TryGetValue(playerId.Value, out player))
            {
                Logger.Warn("Player #{0} not found in the {1}.", playerId, teamId);
            }

            return player;
        }

        /// <summary>
        /// Scoring-only mode keeps succeeded shots. A non-full filter keeps actions that match any
        /// active predicate, and a full filter keeps the whole log. Unless the mode is
        /// scoring-only, children are appended right after their parent when requested.
        /// </summary>
        internal IEnumerable<GameAction> Filter(PlayByPlayFilterModel filter, bool includeChildActions)
        {
            var result = new List<GameAction>();
            IEnumerable<GameAction> gameActions = actionsLog.ToArray();
            if (filter.OnlyScoringActions)
            {
                gameActions = gameActions.OfType<Shot>().Where(s => s.Succeeded);
            }
            else if (!filter.IsFull)
            {
                var activeFilters = filter.GetFilters();
                gameActions = actionsLog.Where(x => activeFilters.Any(f => f(x)));
            }
            
            foreach (var gameAction in gameActions)
            {
                // A child that was already appended under its parent is not added again when the
                // loop reaches it on its own.
                if (!result.Contains(gameAction))
                {
                    result.Add(gameAction);
                }
                
                if (!filter.OnlyScoringActions && includeChildActions)
                {
                    result.AddRange(gameAction.GetChildren().Where(c => !result.Contains(c)));     
                }
            }
            
            return result;
        }

        internal TGameAction FindGameAction<TGameAction>(Func<TGameAction, bool> filter) where TGameAction : GameAction
        {
            return actionsLog.OfType<TGameAction>().FirstOrDefault(filter);
        }

        internal TGameAction GetGameAction<TGameAction>(int id) where TGameAction : GameAction
        {
            // The cast throws InvalidCastException when the action with this id is of another
            // type.
            var item = actionsLog[id];
            return (TGameAction) item;
        }

        internal GameAction GetNextGameAction(int id)
        {
            return actionsLog.Next(id);
        }
        
        private TGameAction FindPreviousGameAction<TGameAction>(int id) where TGameAction : GameAction
        {
            // Skip(1) drops the first item of the backward walk from id, and the nearest earlier
            // match is returned, or null.
            return actionsLog.ReverseEnumerateFrom(id).Skip(1).OfType<TGameAction>().FirstOrDefault();
        }
        
        internal void AddGameAction(GameAction gameAction)
        {
             actionsLog.Add(gameAction);
        }
        
        internal void AddChildGameAction(GameAction gameAction, int parentId)
        {
            // The child is linked to its parent and also stored in the log, so it can be found by
            // id like any top-level action.
            actionsLog[parentId].AddChild(gameAction);
            actionsLog.Add(gameAction);
        }

        internal void AddChildGameActionToFront(GameAction gameAction, int parentId)
        {
            // Same as AddChildGameAction, except the child goes first among the parent's children.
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
        
        internal void EditGameAction<TGameAction>(int id, Action<TGameAction> updater) where TGameAction : GameAction
        {
            var gameAction = GetGameAction<TGameAction>(id);
            updater(gameAction);
        }

        internal void AssignPlayer(int gameActionId, int? playerId)
        {
            var gameAction = actionsLog[gameActionId];
            // A null id clears the player. Otherwise the player is looked up in the action's own
            // team roster and is null if unknown.
            gameAction.Player = playerId != null ? GetPlayer(gameAction.TeamId, playerId.Value) : null;
        }
        
        internal void RemoveGameAction(int id)
        {
            // Unknown ids are ignored, which makes repeated removal harmless.
            if (!actionsLog.TryGetItem(id, out var gameAction))
            {
                return;
            }
            
            // A made shot is first marked as missed and scores are recalculated from it, so later
            // shots lose its points.
            if (gameAction is Shot shot && shot.Succeeded)
            {
                shot.Succeeded = false;
                RecalculateScores(shot.Id);
            }

            // Ids are copied to an array first because each recursive call detaches its child from
            // this action while the loop runs.
            var children = gameAction.GetChildren().Select(c => c.Id).ToArray();
            if (children.Any())
            {
                foreach (var child in children)
                {
                    RemoveGameAction(child);
                }
            }

            if (gameAction is Block block)
            {
                // Removing a block clears the blocked flag on the field goal it blocked.
                block.FieldGoal.IsBlocked = false;
            }

            actionsLog.Remove(id);

            GameAction parent = gameAction.GetParent();
            // Detaching from the parent comes last, after the action and all its children have
            // left the log.
            parent?.RemoveChild(gameAction.Id);
        }

        internal void RecalculateScores(int fromShotId)
        {
            // Without an earlier shot, the running score starts from 0 to 0.
            Shot previousShot = FindPreviousGameAction<Shot>(fromShotId);
            var team1Score = previousShot?.Team1Score ?? 0;
            var team2Score = previousShot?.Team2Score ?? 0;
            // The scores are rewritten for the shot at fromShotId and every later shot. For
            // example, with a previous shot at 10-8, a Team2 shot making 2 and then a Team1 shot
            // making 3 become 10-10 and 13-10.
            var shots = actionsLog.EnumerateFrom(fromShotId).OfType<Shot>();
            foreach (var shot in shots)
            {
                shot.Team1Score = team1Score + (shot.TeamId == TeamIdDto.Team1 ? shot.MadePoints : 0);
                shot.Team2Score = team2Score + (shot.TeamId == TeamIdDto.Team2 ? shot.MadePoints : 0);
                team1Score = shot.Team1Score;
                team2Score = shot.Team2Score;
            }
        }

        /// <summary>
        /// After a move, scores are recomputed from the first action of the log, which covers every
        /// shot the move could have displaced in any period.
        /// </summary>
        internal void MoveGameActions(int[] gameActionIds, int targetGameActionId)
        {
            // The collection does the reordering, and this method only restores score consistency
            // afterwards.
            actionsLog.MoveGameActions(gameActionIds, targetGameActionId);
               
            // Getting the first action of the log, as moved actions may come from an earlier period
            GameAction go = actionsLog.First();
            RecalculateScores(go.Id);
        }

        internal void StartPeriod(Period period)
        {
            currentPeriod = period;
        }
        
        internal void FinishPeriod()
        {
            // Each call appends the current period, so calling twice without a new StartPeriod
            // records it twice.
            FinishedPeriods.Add(currentPeriod);
        }

        internal void FinishMatch()
        {
            EndOfMatchPeriod = currentPeriod;
        }

        /// <summary>
        /// Resets the log, rules, jump ball players and period tracking. The roster dictionaries
        /// are emptied in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            actionsLog.Clear();
            team1Players.Clear();
            team2Players.Clear();

            GameRules = null;
            JumpBallTeam1Player = null;
            JumpBallTeam2Player = null;
            currentPeriod = null;
            EndOfMatchPeriod = null;
            FinishedPeriods.Clear();
        }
    }
}
