/*
 * Registers a jump-ball situation with its game time, a reason subtype, the team given the ball
 * and a nested request object naming teams for rebound, turnover and steal. No argument is
 * null-checked here, so gameTime and playerRequest are stored exactly as passed. The shorter
 * constructor stamps DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallSituationRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public ActionSubtype Reason { get; }

        public TeamId BallAwardedTeamId { get; }

        /// <summary>
        /// Bundles three team ids in one object that cannot be changed after construction.
        /// </summary>
        public JumpBallSituationResolutionPlayerRequest PlayerRequest { get; }

        public JumpBallSituationRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, 
            ActionSubtype reason, TeamId ballAwardedTeamId, JumpBallSituationResolutionPlayerRequest playerRequest)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            Reason = reason;
            BallAwardedTeamId = ballAwardedTeamId;
            PlayerRequest = playerRequest;
        }

        public JumpBallSituationRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype reason,
            TeamId ballAwardedTeamId, JumpBallSituationResolutionPlayerRequest playerRequest)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, reason, ballAwardedTeamId, playerRequest)
        {
        }
    }
}
