/*
 * Describes a turnover inserted at a position relative to other game actions. It carries the same
 * game time, team, player, location and subtype as the edited event. The position and game action
 * id go to GameActionInsertedEvent.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class TurnoverInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        /// <summary>
        /// Unlike the other properties, PlayerId has a public setter, so the player can be set, or
        /// cleared to null, after construction.
        /// </summary>
        public int? PlayerId { get; set; }
        public CourtLocationInfo Location { get; }
        public ActionSubtype TurnoverType { get; }

        public TurnoverInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, TeamId teamId, int? playerId, CourtLocationInfo location, ActionSubtype turnoverType) 
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            Location = location;
            TurnoverType = turnoverType;
        }

        public TurnoverInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, TeamId teamId, int? playerId, CourtLocationInfo location, ActionSubtype turnoverType)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, teamId, playerId, location, turnoverType)
        {
        }
    }
}
