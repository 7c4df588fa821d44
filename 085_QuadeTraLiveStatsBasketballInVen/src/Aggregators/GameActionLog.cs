/*
 * Keeps the ordered list of game action ids, some of them substitutions carrying a group id, in a
 * keyed list. The list supports appending, inserting before or after a given id, removing, and
 * moving blocks of ids. Public methods build a GameAction or Substitution from the id and hand it
 * to the private add or insert helper.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using System.Linq;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    internal class GameActionLog
    {
        private readonly KeyedList<int, GameAction> _gameActions;

        public GameActionLog()
        {
            _gameActions = new KeyedList<int, GameAction>();
        }

        public void AddGameAction(int gameActionId)
        {
            var gameAction = new GameAction(gameActionId);
            AddGameAction(gameAction);
        }

        public void AddSubstitution(int gameActionId, Guid groupId)
        {
            var sub = new Substitution(gameActionId, groupId);
            AddGameAction(sub);
        }

        public void RemoveGameAction(int gameActionId)
        {
            _gameActions.Remove(gameActionId);
        }

        public void InsertGameAction(int gameActionId, GameActionRelativePositionDto position)
        {
            var action = new GameAction(gameActionId);
            InsertGameAction(action, position);
        }

        public void InsertSubstitution(int gameActionId, Guid groupId, GameActionRelativePositionDto position)
        {
            var action = new Substitution(gameActionId, groupId);
            InsertGameAction(action, position);
        }

        // Should only be used in cases of a reverse substitution action being done.
        // Any normal substitution action should use the guidReferenceNumber to determine the reverse sub.
        public Substitution GetLatestSubstitution()
        {
            // Scans from the end, so the substitution that sits last in list order wins; returns
            // null when the log holds none.
            return _gameActions.ReverseEnumerate().OfType<Substitution>().FirstOrDefault();
        }

        public void MoveGameActions(int target, int[] gameActionIds)
        {
            // Actions are captured before removal in the order the log enumerates them, not the
            // order of gameActionIds; ids not present in the log contribute nothing.
            var actionsToMove = _gameActions.Where(g => g.Id.In(gameActionIds)).ToArray();
            
            foreach (var id in gameActionIds)
            {
                RemoveGameAction(id);
            }

            // Each action goes after the previous one, so the block stays contiguous: with target
            // 10 and a log order of 3 then 7, the result is 10, 3, 7.
            var insertAfter = target;
            foreach (var actionToMove in actionsToMove)
            {
                _gameActions.AddAfter(insertAfter, actionToMove);
                insertAfter = actionToMove.Id;
            }
        }

        private void AddGameAction(GameAction action)
        {
            _gameActions.Add(action);
        }

        private void InsertGameAction(GameAction action, GameActionRelativePositionDto position)
        {
            // Any Order other than After inserts before position.GameActionId.
            if (position.Order == RelativeOrderDto.After)
            {
                _gameActions.AddAfter(position.GameActionId, action);
            }
            else
            {
                _gameActions.AddBefore(position.GameActionId, action);
            }
        }
    }
}
