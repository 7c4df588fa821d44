/*
 * Records an auto rebound game action linked to a free throw through FreeThrowId. gameActionId
 * identifies the rebound itself, not the free throw. The shorter constructor uses the current UTC
 * time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FreeThrowAutoReboundRegisteredEvent : GameActionEvent
    {
        public int FreeThrowId { get; }

        public FreeThrowAutoReboundRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int freeThrowId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FreeThrowId = freeThrowId;
        }

        public FreeThrowAutoReboundRegisteredEvent(string fixtureId, int gameActionId, int freeThrowId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, freeThrowId)
        {
        }
    }
}
