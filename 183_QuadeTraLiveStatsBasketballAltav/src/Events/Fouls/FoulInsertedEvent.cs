/*
 * Inserted-foul counterpart of FoulEditedEvent: it holds the same foul values plus a relative
 * position. The position and the action id are passed to GameActionInsertedEvent. The short
 * constructor supplies DateTime.UtcNow and keeps the full constructor's argument order.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public CourtLocationInfo Location { get; }
        public TeamId TeamId { get; }
        public int? PlayerId { get; }
        public ActionSubtype FoulType { get; }
        public int AwardedFreeThrowCount { get; }

        /// <summary>
        /// The position goes only to the base class; no property here holds it.
        /// </summary>
        public FoulInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position,
            GameActionTimeInfo gameTime, CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount)
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            Location = location;
            AwardedFreeThrowCount = awardedFreeThrowCount;
        }

        public FoulInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position,
            GameActionTimeInfo gameTime, CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int awardedFreeThrowCount)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, location, teamId, playerId, foulType, awardedFreeThrowCount)
        {
        }
    }
}
