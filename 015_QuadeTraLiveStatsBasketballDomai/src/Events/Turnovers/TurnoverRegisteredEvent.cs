/*
 * Game-action event for a newly registered turnover, holding only its game time, team and court
 * location. It has no player or subtype; TurnoverAllocatedEvent and TurnoverTypeAssignedEvent
 * carry those for a given gameActionId.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class TurnoverRegisteredEvent : GameActionEvent
    {
        public TurnoverRegisteredEvent(string fixtureId,
                                       DateTime utcEventTime,
                                       int gameActionId,
                                       GameActionTimeInfo gameTime,
                                       TeamId teamId,
                                       CourtLocationInfo location)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            Location = location;
        }

        /// <summary>
        /// Shorter constructor that uses DateTime.UtcNow as the event time; the longer one keeps a
        /// time supplied by the caller.
        /// </summary>
        public TurnoverRegisteredEvent(string fixtureId,
                                       int gameActionId,
                                       GameActionTimeInfo gameTime,
                                       TeamId teamId,
                                       CourtLocationInfo location)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, location)
        {
        }

        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public CourtLocationInfo Location { get; }
    }
}
