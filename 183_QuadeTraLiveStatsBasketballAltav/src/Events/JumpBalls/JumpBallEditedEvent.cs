/*
 * Carries the corrected players and winner of an existing jump-ball game action, identified by
 * gameActionId. The shorter constructor fills utcEventTime with DateTime.UtcNow and forwards
 * everything else unchanged.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallEditedEvent : GameActionEvent
    {
        public int Team1PlayerId { get; }

        public int Team2PlayerId { get; }

        /// <summary>
        /// The winner is recorded as a team, not as one of the two player ids above.
        /// </summary>
        public TeamId WinnerTeamId { get; }

        public JumpBallEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int team1PlayerId, int team2PlayerId, TeamId winnerTeamId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
            WinnerTeamId = winnerTeamId;
        }

        public JumpBallEditedEvent(string fixtureId, int gameActionId, int team1PlayerId, int team2PlayerId, TeamId winnerTeamId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, team1PlayerId, team2PlayerId, winnerTeamId)
        {
        }
    }
}
