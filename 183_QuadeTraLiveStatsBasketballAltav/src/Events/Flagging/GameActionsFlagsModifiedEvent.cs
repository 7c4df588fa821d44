/*
 * Announces flag changes for a batch of game actions, with each entry a GameActionFlags. The short
 * constructor stamps DateTime.UtcNow and defers to the full one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging
{
    public class GameActionsFlagsModifiedEvent : Event
    {
        public IReadOnlyCollection<GameActionFlags> GameActionsWithFlagsUpdated { get; }

        public GameActionsFlagsModifiedEvent(string fixtureId, DateTime utcEventTime, 
            IEnumerable<GameActionFlags> gameActionsWithFlagsUpdated)
            : base(fixtureId, utcEventTime)
        {
            // A null argument leaves GameActionsWithFlagsUpdated null rather than empty, unlike
            // GameActionFlags, so readers must check for null. A non-null sequence is copied into
            // an array first.
            if (gameActionsWithFlagsUpdated != null)
                GameActionsWithFlagsUpdated = new ReadOnlyCollection<GameActionFlags>(gameActionsWithFlagsUpdated.ToArray());
        }

        public GameActionsFlagsModifiedEvent(string fixtureId, 
            IEnumerable<GameActionFlags> gameActionsWithFlagsUpdated) 
            : this(fixtureId, DateTime.UtcNow, gameActionsWithFlagsUpdated)
        {
        }
    }
}
