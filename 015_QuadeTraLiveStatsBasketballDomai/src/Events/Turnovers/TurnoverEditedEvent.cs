/*
 * Game-action event holding the full edited state of a turnover: game time, team, optional player,
 * court location and turnover subtype. It carries together what TurnoverRegisteredEvent,
 * TurnoverAllocatedEvent and TurnoverTypeAssignedEvent carry separately.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class TurnoverEditedEvent : GameActionEvent
    {
        /// <summary>
        /// Only fixtureId, utcEventTime and gameActionId go to the GameActionEvent base, and the
        /// shorter overload supplies DateTime.UtcNow for the time. playerId may be null, and null
        /// is stored as is.
        /// </summary>
        public TurnoverEditedEvent(string fixtureId,
                                   DateTime utcEventTime,
                                   int gameActionId,
                                   GameActionTimeInfo gameTime,
                                   TeamId teamId,
                                   int? playerId,
                                   CourtLocationInfo location,
                                   ActionSubtype turnoverType)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            Location = location;
            TurnoverType = turnoverType;
        }

        public TurnoverEditedEvent(string fixtureId,
                                   int gameActionId,
                                   GameActionTimeInfo gameTime,
                                   TeamId teamId,
                                   int? playerId,
                                   CourtLocationInfo location,
                                   ActionSubtype turnoverType)
            : this(fixtureId,
                   DateTime.UtcNow,
                   gameActionId,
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
        /// Every property is get-only, so a further edit needs a new event rather than a change to
        /// this one.
        /// </summary>
        public int? PlayerId { get; }
        public CourtLocationInfo Location { get; }
        public ActionSubtype TurnoverType { get; }
    }
}
