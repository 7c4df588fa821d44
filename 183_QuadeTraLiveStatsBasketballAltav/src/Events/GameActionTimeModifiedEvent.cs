/*
 * Event setting a new game clock time on an existing game action, identified by its id.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionTimeModifiedEvent : GameActionEvent
    {
        public TimeSpan GameClockTime { get; }

        public GameActionTimeModifiedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, TimeSpan gameClockTime) 
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameClockTime = gameClockTime;
        }

        /// <summary>
        /// Same event, with its event time taken from the current UTC clock.
        /// </summary>
        public GameActionTimeModifiedEvent(string fixtureId, int gameActionId, TimeSpan gameClockTime) : this(fixtureId, DateTime.UtcNow, gameActionId, gameClockTime )
        {
        }
    }
}
