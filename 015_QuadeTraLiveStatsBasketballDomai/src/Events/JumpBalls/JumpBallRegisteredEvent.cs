/*
 * Event registering a jump ball game action at a given game time.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class JumpBallRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public JumpBallRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameActionTimeInfo gameTime) : base(fixtureId, utcEventTime, gameActionId)
        {
            // The game time is the only argument checked, and it is checked for null before being
            // stored.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public JumpBallRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime) : this(fixtureId, DateTime.UtcNow,
            gameActionId, gameTime)
        { }
    }
}
