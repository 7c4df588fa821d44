/*
 * Event giving an existing game action, named by its GameActionId, a new court location.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameActionFieldLocationModifiedEvent : GameActionEvent
    {
        public CourtLocationInfo Location { get; }

        public GameActionFieldLocationModifiedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, CourtLocationInfo location) : base(fixtureId, utcEventTime, gameActionId)
        {
            Location = location;
        }

        /// <summary>
        /// Overload that fills the event time from DateTime.UtcNow at construction.
        /// </summary>
        public GameActionFieldLocationModifiedEvent(string fixtureId, int gameActionId, CourtLocationInfo location)
            : this(fixtureId, DateTime.UtcNow, gameActionId, location)
        {
        }
    }
}
