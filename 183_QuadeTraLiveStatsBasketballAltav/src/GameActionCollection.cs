using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Only primary actions are kept in the ordered list. idMap indexes every action, children
    /// included, so lookup by id works for any action.
    /// </summary>
    class GameActionCollection : KeyedList<int, GameAction>
    {
        private readonly Dictionary<int, GameAction> idMap = new Dictionary<int, GameAction>();
        private int lastGameActionId;

        /// <summary>
        /// Child actions go only into idMap. Their order comes from the parent's own child list.
        /// </summary>
        public void Add(GameAction gameAction)
        {
            AddToMap(gameAction);

            if (gameAction.GetParent() == null)
            {
                base.Add(gameAction);
            }
        }

        public void AddBefore(int beforeActionId, GameAction gameAction)
        {
            if(gameAction.GetParent() != null)
            {
                throw new InvalidOperationException(Properties.Resources.AddBeforeShouldNotBeUsedForChildActions);
            }

            AddToMap(gameAction);
            base.AddBefore(beforeActionId, gameAction);
        }

        /// <summary>
        /// Throws on a duplicate id because Dictionary.Add rejects existing keys. It also tracks
        /// the highest id seen, so the next generated id never collides with a loaded one.
        /// </summary>
        private void AddToMap(GameAction gameAction)
        {
            idMap.Add(gameAction.Id, gameAction);

            if (lastGameActionId < gameAction.Id)
            {
                lastGameActionId = gameAction.Id;
            }
        }

        /// <summary>
        /// Returns one more than the highest id added so far. After ids 3 and 7 it returns 8, then
        /// 9.
        /// </summary>
        public int GetNextGameActionId()
        {
            return ++lastGameActionId;
        }

        /// <summary>
        /// Descendants are unmapped first so no stale child ids remain. An unknown id is ignored
        /// silently.
        /// </summary>
        public void Remove(int gameActionId)
        {
            if(idMap.TryGetValue(gameActionId, out var action))
            {
                foreach(var descendant in action.GetDescendants())
                {
                    idMap.Remove(descendant.Id);
                }

                idMap.Remove(gameActionId);

                var parent = action.GetParent();
                // A child is detached through its parent because only primary actions are in the
                // base list.
                if(parent != null)
                {
                    parent.RemoveChild(action);
                }
                else
                {
                    base.Remove(gameActionId);
                }
            }
        }

        /// <summary>
        /// Turns a missing key into the domain ActionIsNotRegistered error.
        /// </summary>
        public GameAction this[int gameActionId]
        {
            get
            {
                try
                {
                    return idMap[gameActionId];
                }
                catch(KeyNotFoundException)
                {
                    throw ErrorCode.ActionIsNotRegistered.Exception(string.Format(Properties.Resources.ActionIsNotRegistered, gameActionId));
                }
            }
        }

        /// <summary>
        /// Latest action overall: the deepest last descendant of the last primary, or the primary
        /// itself when it has no children.
        /// </summary>
        public GameAction Last
        {
            get
            {
                var primaryLast = LastPrimary;
                return primaryLast?.GetDescendants().LastOrDefault() ?? primaryLast;
            }
        }

        public GameAction LastPrimary => base.Last;

        public GameAction Previous(GameAction gameAction)
        {
            // Game Actions are a big sequence of mostly primary events. These are stored in a collection order
            // Groups are made up of two or more game events, with a primary first child.
            // Additional game events can be added to the group.
            // The sequence we want looks like the follows, where A, B2 and C will be primary, and B1 and B3, child events
            // A => B1 =>B2 => B3 => C
            // The simple Previous(gameEvent) will only return the previous primary event
            if (gameAction.GetParent() is GameAction parent)
            {
                if ((gameAction = GetPreviousSibling(gameAction, parent.GetChildren())) is null)
                {
                    return parent;
                }
            }
            else
            {
                gameAction = base.Previous(gameAction.Id);
            }

            // When stepping back into a group, the result is that group's last descendant, not its
            // primary. In A => B1 => B2 => B3 => C, Previous(C) gives B3.
            return gameAction?.GetDescendants().LastOrDefault() ?? gameAction;
        }

        private static GameAction GetPreviousSibling(GameAction gameAction, IEnumerable<GameAction> containingSequence)
        {
            GameAction previous = null;

            foreach (var item in containingSequence.TakeWhile(item => !ReferenceEquals(item, gameAction)))
            {
                previous = item;
            }

            return previous;
        }

        /// <summary>
        /// Forward counterpart of Previous. It tries the first child, then the next sibling at each
        /// parent level going up, then the next primary after the topmost ancestor.
        /// </summary>
        public GameAction Next(GameAction gameAction)
        {
            var next = gameAction.GetChildren().FirstOrDefault();
            if (next != null)
            {
                return next;
            }

            var current = gameAction;
            while ((gameAction = current.GetParent()) != null)
            {
                next = gameAction.GetChildren().SkipWhile(item => !ReferenceEquals(item, current)).Skip(1).FirstOrDefault();
                if (next != null)
                {
                    return next;
                }

                current = gameAction;
            }

            return base.Next(current.Id);
        }

        /// <summary>
        /// Climbs to the topmost ancestor first, because only primary actions have a position in
        /// the base list.
        /// </summary>
        public GameAction NextPrimary(GameAction gameAction)
        {
            GameAction parent;
            while ((parent = gameAction.GetParent()) != null)
            {
                gameAction = parent;
            }
            return base.Next(gameAction.Id);
        }

        public GameAction PreviousPrimary(GameAction gameAction)
        {
            GameAction parent;
            while ((parent = gameAction.GetParent()) != null)
            {
                gameAction = parent;
            }
            return base.Previous(gameAction.Id);
        }

        public bool IsActionLastInPeriod(GameAction gameAction)
        {
            // An action is last in period if its primary child, or itself, if no children, and the next
            // primary action have different periods
            var next = NextPrimary(gameAction);
            // If there is no next primary, next?.Period is null, which differs from any period, so
            // the last action in the game counts as last in its period.
            return gameAction.Period != next?.Period;
        }

        /// <summary>
        /// GameTime comparison orders by period, then by descending clock, so "&lt;= toGameTime"
        /// means at or before the target point in the game.
        /// </summary>
        public GameAction GetPreviousForMoving(int gameActionId, GameTime toGameTime, bool gameClockIncrease, int actionsToSkip = 1)
        {
            if (gameClockIncrease)
            {
                // Moving forward expects game time to increase over time. When previous events are backwards, we expect them to increase on the command.
                return ReverseEnumerateFrom(gameActionId)
                    .Skip(1)          // First event is already within the toGameTime and Period specified, so skip it
                    .Where(a => a.GetParent() == null)  // Only search for primary events
                    .Where(a => a.GameTime.CompareTo(toGameTime) <= 0)
                    .FirstOrDefault();
            }
            else
            {
                // Moving backwards expects gametime to decrease over time
                // Specifying actionsToSkip greater than 1, skips the Primary Action and some of the child actions that ocurred after it i.e. Assist, Steal, etc.               
                return EnumerateFrom(gameActionId)
                    .Skip(actionsToSkip) 
                    .Where(a => a.GetParent() == null)  // Only search for primary events
                    .Where(a => a.GameTime.CompareTo(toGameTime) < 0)
                    .LastOrDefault();                       
            }
        }

        /// <summary>
        /// Only base-list positions change, so this is meant for primary actions. idMap and any
        /// children stay as they were.
        /// </summary>
        public void MoveAfter(int targetGameEventId, int gameEventId)
        {
            var gameEventToMove = this[gameEventId];

            // Remove game event
            base.Remove(gameEventToMove.Id);

            // Add game event at specified id
            AddAfter(targetGameEventId, gameEventToMove);
        }
    }
}
