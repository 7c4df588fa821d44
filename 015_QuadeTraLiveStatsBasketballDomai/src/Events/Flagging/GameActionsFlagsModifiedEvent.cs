/*
 * Event listing, for one fixture, the game actions whose flags changed, each with its full set of
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Flagging
{
    public class GameActionsFlagsModifiedEvent : QuadeTra.LiveStats.Domain.Events.Event
    {
        public IReadOnlyCollection<GameActionFlags> GameActionsWithFlagsUpdated { get; }

        public GameActionsFlagsModifiedEvent(string fixtureId, DateTime utcEventTime, IEnumerable<GameActionFlags> gameActionsWithFlagsUpdated)
            : base(fixtureId, utcEventTime)
        {
            // A null argument leaves GameActionsWithFlagsUpdated null rather than empty. Otherwise
            // the items are copied into a fresh array, so the caller's later changes don't show.
            if (gameActionsWithFlagsUpdated != null)
                GameActionsWithFlagsUpdated = new ReadOnlyCollection<GameActionFlags>(gameActionsWithFlagsUpdated.ToArray());
        }

        /// <summary>
        /// Convenience overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public GameActionsFlagsModifiedEvent(string fixtureId, IEnumerable<GameActionFlags> gameActionsWithFlagsUpdated) 
            : this(fixtureId, DateTime.UtcNow, gameActionsWithFlagsUpdated)
        {
        }
    }
}
