/*
 * Per-fixture read model that keeps the ordered sequence of game action ids and answers lineup
 * queries by delegating to a PlayersOnPitchTracker. Every tracker call receives _actionLog, which
 * is built over that same list, so each query uses the action order as it stands at call time.
 * PlayersOnPitchAggregator changes the order through the add, insert, remove and move methods. It
 * also locks this instance around both events and queries, so a read never overlaps a reordering.
 * Tracker results are converted into the aggregator's model types before they are returned.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;
using PlayersOnPitch = QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.PlayersOnPitch;
using SubstitutionChange = QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.SubstitutionChange;


namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator
{
    public sealed class PlayersOnPitchValue : AggregatedValueBase
    {
        private readonly IActionLog _actionLog;
        /// <summary>
        /// Taken from the aggregator's per-fixture tracker cache, which clears the tracker before
        /// building this value.
        /// </summary>
        private readonly PlayersOnPitchTracker _playersOnPitchTracker;
        /// <summary>
        /// Keyed by action id in match order, and changed only by the add, insert, remove and move
        /// methods below.
        /// </summary>
        private readonly KeyedList<int, GameAction> _gameActions = new KeyedList<int, GameAction>();

        public PlayersOnPitchValue(PlayersOnPitchTracker playersOnPitchTracker)
        {
            _playersOnPitchTracker = playersOnPitchTracker;
            _actionLog = new ActionLogWrapper(_gameActions);
        }

        public PlayersOnPitch GetStarters()
        {
            return _playersOnPitchTracker.GetStarters().ToModel();
        }

        internal PlayersOnPitch GetPlayersOnPitchBeforeAction(int gameActionId)
        {
            return _playersOnPitchTracker.GetPlayersOnPitchBeforeAction(gameActionId, _actionLog).ToModel();
        }

        internal PlayersOnPitch GetPlayersOnPitchAfterAction(int gameActionId)
        {
            return _playersOnPitchTracker.GetPlayersOnPitchAfterAction(gameActionId, _actionLog).ToModel();
        }

        internal PlayersOnPitch GetLatestPlayersOnPitch()
        {
            return _playersOnPitchTracker.GetLatestPlayersOnPitch(_actionLog).ToModel();
        }

        internal PlayersOnPitch GetPlayersOnPitchIncludingEjectionsBeforeAction(int gameActionId)
        {
            return _playersOnPitchTracker.GetPlayersOnPitchIncludingEjectionsBeforeAction(gameActionId, _actionLog).ToModel();
        }

        internal PlayersOnPitch GetPlayersOnPitchIncludingEjectionsAfterAction(int gameActionId)
        {
            return _playersOnPitchTracker.GetPlayersOnPitchIncludingEjectionsAfterAction(gameActionId, _actionLog).ToModel();
        }

        internal PlayersOnPitch GetLatestPlayersOnPitchIncludingEjections()
        {
            return _playersOnPitchTracker.GetLatestPlayersOnPitchIncludingEjections(_actionLog).ToModel();
        }

        /// <summary>
        /// Reads the goalkeeper from the after-action snapshot that takes ejections into account,
        /// not from the plain after-action one.
        /// </summary>
        internal int? GetActiveGoalKeeper(int gameActionId, TeamId teamId)
        {
            return _playersOnPitchTracker.GetPlayersOnPitchIncludingEjectionsAfterAction(gameActionId, _actionLog)
                        .GetTeamGoalkeeper(teamId);
        }

        internal TeamsGoalKeepers GetAllPlayedGoalKeepers()
        {
            var teamGoalKeepers = _playersOnPitchTracker.GetAllPlayedGoalKeepers(_actionLog);

            return new TeamsGoalKeepers(teamGoalKeepers.TeamOneGoalKeepers, teamGoalKeepers.TeamTwoGoalKeepers);
        }
        
        /// <summary>
        /// Each tracker change is copied field by field into the model type. ToArray evaluates the
        /// sequence now, so the enumeration runs while the caller still holds the lock.
        /// </summary>
        internal SubstitutionChange[] GetSubstitutionChangesFromAction(int gameActionId)
        {
            return _playersOnPitchTracker.EnumerateSubstitutionChangesFromAction(_actionLog, gameActionId).Select(s =>
                new SubstitutionChange(s.GameActionId, s.TeamId, s.PlayerOff, s.PlayerIn, s.GoalKeeperChange)).ToArray();
        }
        
        internal SubstitutionChange[] GetSubstitutionChanges()
        {
            return _playersOnPitchTracker.EnumerateSubstitutionChanges(_actionLog).Select(s =>
                new SubstitutionChange(s.GameActionId, s.TeamId, s.PlayerOff, s.PlayerIn, s.GoalKeeperChange)).ToArray();
        }
        
        internal SubstitutionChange[] GetSubstitutionChangesIncludingEjections()
        {
            return _playersOnPitchTracker.EnumerateSubstitutionChangesIncludingEjections(_actionLog).Select(s =>
                new SubstitutionChange(s.GameActionId, s.TeamId, s.PlayerOff, s.PlayerIn, s.GoalKeeperChange)).ToArray();
        }

        internal void AddGameAction(int gameActionId)
        {
            _gameActions.Add(new GameAction(gameActionId));
        }

        internal void InsertGameAction(int gameActionId, GameActionRelativePosition position)
        {
            var newGameAction = new GameAction(gameActionId);

            // Any order other than Before places the new action after the anchor action,
            // position.GameActionId.
            if (position.Order == RelativeOrder.Before)
            {
                _gameActions.AddBefore(position.GameActionId, newGameAction);
            }
            else
            {
                _gameActions.AddAfter(position.GameActionId, newGameAction);
            }
        }

        internal void RemoveGameAction(int gameActionId)
        {
            _gameActions.Remove(gameActionId);
        }

        public void MoveGameActions(int targetId, int[] gameActionIdsToMove, RelativeOrder direction)
        {
            // Resolves the anchor to insert after. For Before it is the action preceding the
            // target, or null when the target is first; otherwise it is the target itself.
            var previousActionId = direction == RelativeOrder.Before ? _gameActions.Previous(targetId)?.Id : targetId;

            // Each moved action becomes the anchor for the next one, which keeps the given order.
            // Example: with 1,2,3,4,5, moving [4,5] Before 2 gives anchor 1. The first step yields
            // 1,4,2,3,5, and the second yields 1,4,5,2,3.
            foreach (var eventIdToMove in gameActionIdsToMove)
            {
                MoveGameActionAfter(eventIdToMove, previousActionId);
                previousActionId = eventIdToMove;
            }
        }

        private void MoveGameActionAfter(int gameActionIdToMove, int? gameActionIdToMoveAfter)
        {
            // Moving an action after itself would remove its own anchor before the reinsert, so
            // that case leaves the list unchanged.
            if (gameActionIdToMove == gameActionIdToMoveAfter)
            {
                return;
            }

            var eventToMove = _gameActions[gameActionIdToMove];

            _gameActions.Remove(gameActionIdToMove);

            if (gameActionIdToMoveAfter.HasValue)
            {
                _gameActions.AddAfter(gameActionIdToMoveAfter.Value, eventToMove);
            }
            else
            {
                // A null anchor means nothing precedes the target, so the moved action goes to the
                // front.
                _gameActions.AddFirst(eventToMove);
            }
        }
    }
}
