/*
 * Event registering a jump ball situation with its game time, its reason and the team given the
 * ball. It also carries a JumpBallSituationResolutionPlayerRequest naming a team for a rebound, a
 * turnover and a steal.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class JumpBallSituationRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype Reason { get; }
        public TeamId BallAwardedTeamId { get; }
        public JumpBallSituationResolutionPlayerRequest PlayerRequest { get; }

        /// <summary>
        /// No argument is checked. The player request and game time may be null and are stored as
        /// passed.
        /// </summary>
        public JumpBallSituationRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameActionTimeInfo gameTime, ActionSubtype reason, TeamId ballAwardedTeamId,
            JumpBallSituationResolutionPlayerRequest playerRequest)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            Reason = reason;
            BallAwardedTeamId = ballAwardedTeamId;
            PlayerRequest = playerRequest;
        }

        /// <summary>
        /// Overload that stamps DateTime.UtcNow and forwards the rest unchanged.
        /// </summary>
        public JumpBallSituationRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, ActionSubtype reason,
            TeamId ballAwardedTeamId, JumpBallSituationResolutionPlayerRequest playerRequest)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, reason, ballAwardedTeamId, playerRequest) { }
    }
}
