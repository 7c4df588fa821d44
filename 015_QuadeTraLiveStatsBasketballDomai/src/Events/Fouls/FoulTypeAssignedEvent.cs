/*
 * Event setting the subtype of an existing foul game action.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulTypeAssignedEvent : GameActionEvent
    {
        public ActionSubtype FoulType { get; }

        public FoulTypeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ActionSubtype foulType) : base(fixtureId,
            utcEventTime, gameActionId)
        {
            FoulType = foulType;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public FoulTypeAssignedEvent(string fixtureId, int gameActionId, ActionSubtype foulType) : this(fixtureId, DateTime.UtcNow, gameActionId,
            foulType)
        { }
    }
}
