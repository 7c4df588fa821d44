/*
 * Marks a new jump-ball game action at a point in game time. gameTime goes through
 * Guard.ArgumentNotNull before it is stored. The shorter constructor supplies DateTime.UtcNow as
 * the event time.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public JumpBallRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            
            GameTime = gameTime;
        }

        public JumpBallRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime)
        {
        }
    }
}
