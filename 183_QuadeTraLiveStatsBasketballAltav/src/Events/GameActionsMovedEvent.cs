/*
 * Event moving a set of game actions, by id, to follow one target action, with a flag telling
 * whether a user made the move.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionsMovedEvent : Event
    {
        public int TargetEventIdToInsertAfter { get; }
        public int[] GameEventIds { get; }
        public bool MovedByUser { get; }

        public GameActionsMovedEvent(string fixtureId, DateTime utcEventTime, int targetEventIdToInsertAfter,
            int[] gameEventIds, bool movedByUser) : base(fixtureId, utcEventTime)
        {
            TargetEventIdToInsertAfter = targetEventIdToInsertAfter;
            // The caller's array itself is kept, not copied, so later changes to it show through.
            GameEventIds = gameEventIds;
            MovedByUser = movedByUser;
        }
    }
}
