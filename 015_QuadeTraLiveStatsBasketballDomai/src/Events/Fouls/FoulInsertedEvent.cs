/*
 * Event for a foul inserted among existing game actions. The base class keeps the relative
 * position, and this class keeps the foul's time, location, team, optional player, subtype and
 * free-throw data.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    /// <summary>
    /// Deriving from GameActionInsertedEvent rather than GameActionEvent is what makes a position
    /// part of this event.
    /// </summary>
    public class FoulInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public CourtLocationInfo Location { get; }
        public TeamId TeamId { get; }
        public int? PlayerId { get; }
        public ActionSubtype FoulType { get; }
        public int AwardedFreeThrowCount { get; }
        public int MissedAttemptThreshold { get; }

        /// <summary>
        /// Position goes to the base constructor and the threshold defaults to 0. Here the position
        /// argument sits right after the action id, ahead of the foul details.
        /// </summary>
        public FoulInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameActionRelativePosition position, GameActionTimeInfo gameTime, CourtLocationInfo location, TeamId teamId, int? playerId,
            ActionSubtype foulType, int awardedFreeThrowCount, int missedAttemptThreshold = 0) : base(fixtureId, utcEventTime, gameActionId,
            position)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            Location = location;
            AwardedFreeThrowCount = awardedFreeThrowCount;
            MissedAttemptThreshold = missedAttemptThreshold;
        }

        /// <summary>
        /// Overload that stamps DateTime.UtcNow and forwards the rest in the same order.
        /// </summary>
        public FoulInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime,
            CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount,
            int missedAttemptThreshold = 0)
            : this(fixtureId, DateTime.UtcNow,
                gameActionId, position, gameTime, location, teamId, playerId, foulType, awardedFreeThrowCount,
                missedAttemptThreshold)
        { }

    }
}
