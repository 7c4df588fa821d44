/*
 * A game action with an integer ID. It either has a game time, or, through the second constructor,
 * only a parent ID, which leaves GameTime null unless a subclass sets it. Child actions are kept
 * in a private list. GetChildActions hands out a copy of that list, and RemoveChildGameAction
 * drops the first entry equal to the one given.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    internal class GameAction: IIdentifiable<int>
    {
        private readonly List<GameAction> _childActions;

        public int Id { get; }

        public int? ParentId { get; }

        public GameTime GameTime { get; protected set; }

        public GameAction(int id, GameTime time)
        {
            Id = id;
            GameTime = time;
            _childActions = new List<GameAction>();
        }

        public GameAction(int id, int parentId)
        {
            Id = id;
            ParentId = parentId;
            _childActions = new List<GameAction>();
        }

        public void AddChildGameAction(GameAction gameAction)
        {
            _childActions.Add(gameAction);
        }

        public void RemoveChildGameAction(GameAction gameAction)
        {
            _childActions.Remove(gameAction);
        }

        public GameAction[] GetChildActions()
        {
            return _childActions.ToArray();
        }
    }
}
