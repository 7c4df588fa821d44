/*
 * Event registering a new foul action with its game time, team, subtype, court location and
 * whether it was offensive. No player is attached at this point.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public ActionSubtype FoulType { get; }
        public CourtLocationInfo Location { get; }
        public bool Offensive { get; }

        public FoulRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime,
            TeamId teamId,
            ActionSubtype foulType, CourtLocationInfo location, bool offensive) : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            FoulType = foulType;
            Location = location;
            Offensive = offensive;
        }

        /// <summary>
        /// The argument order differs from the full constructor: foulType comes before teamId here.
        /// The call below puts them back in the full constructor's order.
        /// </summary>
        public FoulRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype foulType,
            TeamId teamId,
            CourtLocationInfo location, bool offensive)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, foulType, location, offensive) { }
    }

}
