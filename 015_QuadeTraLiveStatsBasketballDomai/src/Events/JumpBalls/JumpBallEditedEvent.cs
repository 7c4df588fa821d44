/*
 * Event recording an edited jump ball: the two jumpers, one per team, and which team won.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class JumpBallEditedEvent : GameActionEvent
    {
        public int Team1PlayerId { get; }
        public int Team2PlayerId { get; }
        /// <summary>
        /// Being a TeamId, the winner may also be Unspecified; nothing here restricts it.
        /// </summary>
        public TeamId WinnerTeamId { get; }

        public JumpBallEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int team1PlayerId, int team2PlayerId,
            TeamId winnerTeamId) : base(fixtureId, utcEventTime, gameActionId)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
            WinnerTeamId = winnerTeamId;
        }

        /// <summary>
        /// Convenience overload timed at DateTime.UtcNow.
        /// </summary>
        public JumpBallEditedEvent(string fixtureId, int gameActionId, int team1PlayerId, int team2PlayerId,
            TeamId winnerTeamId) : this(fixtureId, DateTime.UtcNow, gameActionId, team1PlayerId, team2PlayerId, winnerTeamId)
        {
        }

    }
}
