/*
 * Event moving a set of game events, by id, so they sit after a target event, and recording
 * whether a user made the move.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameActionsMovedEvent : Event
    {
        public int TargetEventIdToInsertAfter { get; }
        /// <summary>
        /// The array is stored as the same reference the caller passed.
        /// </summary>
        public int[] GameEventIds { get; }
        public bool MovedByUser { get; }

        public GameActionsMovedEvent(string fixtureId, DateTime utcEventTime, int targetEventIdToInsertAfter, int[] gameEventIds, bool movedByUser)
            : base(fixtureId, utcEventTime)
        {
            TargetEventIdToInsertAfter = targetEventIdToInsertAfter;
            GameEventIds = gameEventIds;
            MovedByUser = movedByUser;
        }
    }
}
