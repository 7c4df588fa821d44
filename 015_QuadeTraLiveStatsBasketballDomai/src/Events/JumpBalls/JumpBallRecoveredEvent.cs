/*
 * Event recording how a jump ball was settled. It carries the ids of the won and lost jump-ball
 * actions, the winning team and the game time.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class JumpBallRecoveredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public int JumpBallWonId { get; }
        public int JumpBallLostId { get; }
        public TeamId WinnerTeamId { get; }

        public JumpBallRecoveredEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameActionTimeInfo gameTime, int jumpBallWonId, int jumpBallLostId, TeamId winnerTeamId) : base(fixtureId, utcEventTime, gameActionId)
        {
            // Game time is checked for null through Guard before anything is assigned. The other
            // arguments are value types and need no check.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            GameTime = gameTime;
            JumpBallWonId = jumpBallWonId;
            JumpBallLostId = jumpBallLostId;
            WinnerTeamId = winnerTeamId;
        }

        /// <summary>
        /// Overload that stamps DateTime.UtcNow and forwards the rest unchanged.
        /// </summary>
        public JumpBallRecoveredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int jumpBallWonId, 
            int jumpBallLostId, TeamId winnerTeamId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, jumpBallWonId, jumpBallLostId, winnerTeamId) { }
    }
}
