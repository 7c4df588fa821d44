/*
 * Event recording a changed jump ball situation: its new game time and a reason given as an
 * ActionSubtype value.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class JumpBallSituationEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype Reason { get; }

        public JumpBallSituationEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameActionTimeInfo gameTime, ActionSubtype reason)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // Unlike the registered and recovered jump-ball events, the game time here is stored
            // without a null check.
            GameTime = gameTime;
            Reason = reason;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public JumpBallSituationEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype reason)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, reason) { }
    }
}
