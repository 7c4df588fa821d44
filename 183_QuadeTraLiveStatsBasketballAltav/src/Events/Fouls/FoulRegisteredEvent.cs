/*
 * Records a new foul with time info, team, subtype, location and whether it was offensive. Unlike
 * FoulInsertedEvent, it has no player or free-throw count.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public ActionSubtype FoulType { get; }
        public CourtLocationInfo Location { get; }
        public bool Offensive { get; }

        public FoulRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, 
            TeamId teamId, ActionSubtype foulType, CourtLocationInfo location, bool offensive)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            FoulType = foulType;
            Location = location;
            Offensive = offensive;
        }

        /// <summary>
        /// This overload takes foulType before teamId, the reverse of the full constructor, and
        /// swaps them back when delegating, so positional arguments must follow whichever signature
        /// is called.
        /// </summary>
        public FoulRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, 
            ActionSubtype foulType, TeamId teamId, CourtLocationInfo location, bool offensive)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, foulType, location, offensive)
        {
        }
    }
}
