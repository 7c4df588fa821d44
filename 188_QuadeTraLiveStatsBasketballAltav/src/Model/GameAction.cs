/*
 * Models a game event that either carries its own game time or points to a parent event by id, and
 * keeps an ordered list of child events attached to it.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    internal class GameAction : IIdentifiable<int>
    {
        private readonly List<GameAction> childActions;

        public int Id { get; }

        public int? ParentId { get; }

        public GameTime GameTime { get; protected set; }

        /// <summary>
        /// Top-level action: ParentId stays null.
        /// </summary>
        public GameAction(int id, GameTime time)
        {
            Id = id;
            GameTime = time;
            childActions = new List<GameAction>();
        }

        /// <summary>
        /// Child action: GameTime is left at its default until a subclass sets it.
        /// </summary>
        public GameAction(int id, int parentId)
        {
            Id = id;
            ParentId = parentId;
            childActions = new List<GameAction>();
        }

        public void AddChildGameAction(GameAction gameAction)
        {
            childActions.Add(gameAction);
        }

        public void RemoveChildGameAction(GameAction gameAction)
        {
            childActions.Remove(gameAction);
        }

        /// <summary>
        /// Returns a copy, so changing the array does not change this action's list.
        /// </summary>
        public GameAction[] GetChildActions()
        {
            return childActions.ToArray();
        }
    }
}
