/*
 * Carries a changed game time and reason subtype for an existing jump-ball-situation game action.
 * Unlike the registered and recovered jump-ball events, this constructor makes no null check, so
 * GameTime holds whatever is passed, null included.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallSituationEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public ActionSubtype Reason { get; }

        public JumpBallSituationEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype reason)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            Reason = reason;
        }

        public JumpBallSituationEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype reason)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, reason)
        {
        }
    }
}
