/*
 * Registers a turnover game action with only its game time, team and court location. It has no
 * player or subtype. The separate TurnoverAllocatedEvent and TurnoverTypeAssignedEvent carry those
 * values for a game action id. The shorter constructor uses DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class TurnoverRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public CourtLocationInfo Location { get; }

        public TurnoverRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, CourtLocationInfo location)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            Location = location;
        }

        public TurnoverRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, CourtLocationInfo location)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, location)
        {
        }
    }
}
