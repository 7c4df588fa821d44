/*
 * Event stating a new court location for an existing game action, identified by its id; the
 * location object is stored as given.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionFieldLocationModifiedEvent : GameActionEvent
    {
        public CourtLocationInfo Location { get; }

        public GameActionFieldLocationModifiedEvent(string fixtureId, DateTime utcEventTime,
                                                    int gameActionId, CourtLocationInfo location)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Location = location;
        }

        /// <summary>
        /// Uses the current UTC time as the event time.
        /// </summary>
        public GameActionFieldLocationModifiedEvent(string fixtureId, int gameActionId, CourtLocationInfo location)
            : this(fixtureId, DateTime.UtcNow, gameActionId, location)
        {
        }
    }
}
