/*
 * Reports that a foul, named by its game action id, awards a number of free throws, and whether an
 * edit to free throws raised the event. FreeThrowCount is not range-checked.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulAwardedWithFreeThrowsEvent : GameActionEvent
    {
        public int FreeThrowCount { get; }
        public bool RaisedByFreeThrowEdit { get; }

        public FoulAwardedWithFreeThrowsEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            int freeThrowCount,
            bool raisedByFreeThrowEdit = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FreeThrowCount = freeThrowCount;
            RaisedByFreeThrowEdit = raisedByFreeThrowEdit;
        }

        /// <summary>
        /// This overload chains with false for the edit flag, and then its body reassigns both
        /// properties, so the event ends up with the caller's raisedByFreeThrowEdit and the current
        /// UTC time.
        /// </summary>
        public FoulAwardedWithFreeThrowsEvent(
            string fixtureId,
            int gameActionId,
            int freeThrowCount,
            bool raisedByFreeThrowEdit = false)
            : this(
                fixtureId,
                DateTime.UtcNow,
                gameActionId,
                freeThrowCount,
                false)
        {
            FreeThrowCount = freeThrowCount;
            RaisedByFreeThrowEdit = raisedByFreeThrowEdit;
        }
    }
}
