/*
 * Game-action event for a newly registered timeout, holding only its game time, subtype and team.
 * Unlike the edited and inserted timeout events, it has no blood-rule or call-review flags.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts
{
    public class TimeoutRegisteredEvent : GameActionEvent
    {
        public TimeoutRegisteredEvent(string fixtureId,
                                      DateTime utcEventTime,
                                      int gameActionId,
                                      GameActionTimeInfo gameTime,
                                      ActionSubtype timeoutType,
                                      TeamId teamId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TimeoutType = timeoutType;
            TeamId = teamId;
        }

        /// <summary>
        /// Shorter constructor that fills the event time with DateTime.UtcNow. To keep a known
        /// time, pass an explicit utcEventTime through the longer constructor.
        /// </summary>
        public TimeoutRegisteredEvent(string fixtureId,
                                      int gameActionId,
                                      GameActionTimeInfo gameTime,
                                      ActionSubtype timeoutType,
                                      TeamId teamId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, timeoutType, teamId)
        {
        }

        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }
    }
}
