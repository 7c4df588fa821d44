/*
 * Holds three team ids, one each for a rebound, a turnover and a steal, and is carried inside
 * JumpBallSituationRegisteredEvent. The values are set once in the constructor, without checks.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class JumpBallSituationResolutionPlayerRequest
    {
        public TeamId ReboundTeamId { get; }

        public TeamId TurnoverTeamId { get; }

        public TeamId StealTeamId { get; }

        public JumpBallSituationResolutionPlayerRequest(TeamId reboundTeamId, TeamId turnoverTeamId, TeamId stealTeamId)
        {
            ReboundTeamId = reboundTeamId;
            TurnoverTeamId = turnoverTeamId;
            StealTeamId = stealTeamId;
        }
    }
}
