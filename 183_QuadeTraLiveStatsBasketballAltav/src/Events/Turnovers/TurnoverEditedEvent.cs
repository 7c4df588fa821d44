/*
 * Describes an edited turnover game action with its game time, team, court location and turnover
 * subtype. The player id is nullable, so an edit can leave the turnover without a player. All
 * values are fixed at construction, and the shorter constructor uses DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class TurnoverEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public int? PlayerId { get; }
        public CourtLocationInfo Location { get; }
        public ActionSubtype TurnoverType { get; }

        public TurnoverEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int? playerId, CourtLocationInfo location, ActionSubtype turnoverType) 
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            Location = location;
            TurnoverType = turnoverType;
        }

        public TurnoverEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int? playerId, CourtLocationInfo location, ActionSubtype turnoverType)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, playerId, location, turnoverType)
        {
        }
    }
}
