/*
 * Sets the subtype of an existing foul action. The short constructor stamps DateTime.UtcNow, while
 * the long one takes the event time from the caller.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulTypeAssignedEvent : GameActionEvent
    {
        public ActionSubtype FoulType { get; }

        public FoulTypeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ActionSubtype foulType)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FoulType = foulType;
        }

        public FoulTypeAssignedEvent(string fixtureId, int gameActionId, ActionSubtype foulType)
            : this(fixtureId, DateTime.UtcNow, gameActionId, foulType)
        {
        }
    }
}
