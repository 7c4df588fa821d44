/*
 * Records how a jump ball ended: the game time, two referenced action ids and the winning team.
 * Both constructors end in the full one. That constructor passes gameTime to Guard.ArgumentNotNull
 * before assigning any property, after the base constructor has already run.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallRecoveredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        /// <summary>
        /// These are ids of other game actions, stored as given with no range or equality check.
        /// </summary>
        public int JumpBallWonId { get; }

        public int JumpBallLostId { get; }

        public TeamId WinnerTeamId { get; }

        public JumpBallRecoveredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, 
            int jumpBallWonId, int jumpBallLostId, TeamId winnerTeamId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
            JumpBallWonId = jumpBallWonId;
            JumpBallLostId = jumpBallLostId;
            WinnerTeamId = winnerTeamId;
        }

        public JumpBallRecoveredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int jumpBallWonId, int jumpBallLostId, 
            TeamId winnerTeamId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, jumpBallWonId, jumpBallLostId, winnerTeamId)
        {
        }
    }
}
