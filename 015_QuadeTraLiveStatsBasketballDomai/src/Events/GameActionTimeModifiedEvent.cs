/*
 * Event giving an existing game action, named by its GameActionId, a new game clock time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameActionTimeModifiedEvent : GameActionEvent
    {
        public TimeSpan GameClockTime { get; }

        public GameActionTimeModifiedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, TimeSpan gameClockTime) : base(fixtureId, utcEventTime, gameActionId)
        {
            GameClockTime = gameClockTime;
        }

        /// <summary>
        /// Overload that fills the event time from DateTime.UtcNow at construction.
        /// </summary>
        public GameActionTimeModifiedEvent(string fixtureId, int gameActionId, TimeSpan gameClockTime)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameClockTime)
        {
        }
    }
}
