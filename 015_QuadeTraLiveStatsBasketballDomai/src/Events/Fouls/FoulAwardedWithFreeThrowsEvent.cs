/*
 * Event stating how many free throws a foul game action awards. It also carries a missed-attempt
 * threshold and whether a free-throw edit raised it.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulAwardedWithFreeThrowsEvent : GameActionEvent
    {
        public int FreeThrowCount { get; }
        public int MissedAttemptThreshold { get; }
        public bool RaisedByFreeThrowEdit { get; }

        /// <summary>
        /// When omitted, the threshold defaults to 0 and raisedByFreeThrowEdit to false. A caller
        /// passing only the count therefore records no threshold and no edit origin.
        /// </summary>
        public FoulAwardedWithFreeThrowsEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            int freeThrowCount, int missedAttemptThreshold = 0, bool raisedByFreeThrowEdit = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FreeThrowCount = freeThrowCount;
            MissedAttemptThreshold = missedAttemptThreshold;
            RaisedByFreeThrowEdit = raisedByFreeThrowEdit;
        }

        /// <summary>
        /// Same as the full constructor, but timed at DateTime.UtcNow.
        /// </summary>
        public FoulAwardedWithFreeThrowsEvent(string fixtureId, int gameActionId, int freeThrowCount, int missedAttemptThreshold = 0,
            bool raisedByFreeThrowEdit = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, freeThrowCount, missedAttemptThreshold, raisedByFreeThrowEdit) { }
    }
}
