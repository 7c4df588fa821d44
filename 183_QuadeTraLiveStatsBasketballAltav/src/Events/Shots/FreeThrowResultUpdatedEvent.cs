/*
 * Carries only the success flag for an existing free-throw game action, identified by
 * gameActionId. The shorter constructor stamps DateTime.UtcNow as the event time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FreeThrowResultUpdatedEvent : GameActionEvent
    {
        public bool Succeeded { get; }

        public FreeThrowResultUpdatedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, bool succeeded)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Succeeded = succeeded;
        }

        public FreeThrowResultUpdatedEvent(string fixtureId, int gameActionId, bool succeeded)
            : this(fixtureId, DateTime.UtcNow, gameActionId, succeeded)
        {
        }
    }
}
