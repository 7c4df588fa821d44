/*
 * Describes a timeout registered as a game action, with game time, subtype and team fixed at
 * construction. Unlike the edited and inserted events, it has no blood-rule or call-review flags.
 * The shorter constructor uses DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts
{
    public class TimeoutRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }

        public TimeoutRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype timeoutType, TeamId teamId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TimeoutType = timeoutType;
            TeamId = teamId;
        }

        public TimeoutRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype timeoutType, TeamId teamId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, timeoutType, teamId)
        {
        }
    }
}
