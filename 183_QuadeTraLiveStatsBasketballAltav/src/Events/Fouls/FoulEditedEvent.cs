/*
 * Carries the full edited state of a foul: time info, location, team, fouling player, subtype and
 * the number of free throws it awards. Every value is fixed at construction. The short constructor
 * stamps DateTime.UtcNow and delegates with the same argument order.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public CourtLocationInfo Location { get; }
        public TeamId TeamId { get; }
        /// <summary>
        /// This is nullable, so the event can carry a foul with no player id.
        /// </summary>
        public int? PlayerId { get; }
        public ActionSubtype FoulType { get; }
        public int AwardedFreeThrowCount { get; }

        public FoulEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, 
            CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            Location = location;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            AwardedFreeThrowCount = awardedFreeThrowCount;
        }

        public FoulEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, 
            CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, location, teamId, playerId, foulType, awardedFreeThrowCount)
        {
        }
    }
}
