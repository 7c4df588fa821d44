/*
 * Event carrying the full new state of an edited foul: game time, court location, team, optional
 * player, subtype, awarded free throws and missed-attempt threshold.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public CourtLocationInfo Location { get; }
        public TeamId TeamId { get; }
        public int? PlayerId { get; }
        /// <summary>
        /// The type reuses ActionSubtype, which also holds shot, violation and other subtypes. This
        /// class accepts any of them as given.
        /// </summary>
        public ActionSubtype FoulType { get; }
        public int AwardedFreeThrowCount { get; }
        public int MissedAttemptThreshold { get; }

        /// <summary>
        /// The threshold defaults to 0. No argument is checked, so time and location are stored
        /// exactly as passed, null included.
        /// </summary>
        public FoulEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime,
            CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount,
            int missedAttemptThreshold = 0) : base(fixtureId, utcEventTime,
            gameActionId)
        {
            GameTime = gameTime;
            Location = location;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            AwardedFreeThrowCount = awardedFreeThrowCount;
            MissedAttemptThreshold = missedAttemptThreshold;
        }

        /// <summary>
        /// Overload that stamps DateTime.UtcNow and forwards every other argument unchanged.
        /// </summary>
        public FoulEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, CourtLocationInfo location, TeamId teamId,
            int? playerId, ActionSubtype foulType, int awardedFreeThrowCount, int missedAttemptThreshold = 0)
            : this(fixtureId, DateTime.UtcNow,
                gameActionId, gameTime, location, teamId, playerId, foulType, awardedFreeThrowCount, missedAttemptThreshold)
        { }
    }
}
