/*
 * Game-action event for a turnover inserted at a GameActionRelativePosition, with the same
 * turnover details as the edited event. The position is handed to the GameActionInsertedEvent
 * base.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class TurnoverInsertedEvent : GameActionInsertedEvent
    {
        public TurnoverInsertedEvent(string fixtureId,
                                     DateTime utcEventTime,
                                     int gameActionId,
                                     GameActionRelativePosition position,
                                     GameActionTimeInfo gameTime,
                                     TeamId teamId,
                                     int? playerId,
                                     CourtLocationInfo location,
                                     ActionSubtype turnoverType)
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            GameTime = gameTime;
            TeamId = teamId;
            // A null playerId is stored as null; nothing here requires an inserted turnover to
            // name a player.
            PlayerId = playerId;
            Location = location;
            TurnoverType = turnoverType;
        }

        /// <summary>
        /// Overload that sets the event time to DateTime.UtcNow and forwards the other eight
        /// arguments unchanged and in order.
        /// </summary>
        public TurnoverInsertedEvent(string fixtureId,
                                     int gameActionId,
                                     GameActionRelativePosition position,
                                     GameActionTimeInfo gameTime,
                                     TeamId teamId,
                                     int? playerId,
                                     CourtLocationInfo location,
                                     ActionSubtype turnoverType)
            : this(fixtureId,
                   DateTime.UtcNow,
                   gameActionId,
                   position,
                   gameTime,
                   teamId,
                   playerId,
                   location,
                   turnoverType)
        {
        }

        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        /// <summary>
        /// PlayerId alone has a public setter, so it can be changed, or set to null, after
        /// construction. The game time, team, location and type stay fixed.
        /// </summary>
        public int? PlayerId { get; set; }
        public CourtLocationInfo Location { get; }
        public ActionSubtype TurnoverType { get; }
    }
}
