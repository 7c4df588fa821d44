/*
 * Immutable holder of three team ids, one each for rebound, turnover and steal, set once in the
 * constructor. Any of them may be Unspecified.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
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
