using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class GameResult
{
    public Score Score { get; set; }

    public TeamResult TeamOneResult { get; set; }
    public TeamResult TeamTwoResult { get; set; }

    public int DurationInMinutes { get; set; }

    /// <summary>
    /// Both team results start zeroed and the score starts at zero, so an empty aggregate can be
    /// read without null checks.
    /// </summary>
    public GameResult()
    {
        TeamOneResult = new TeamResult();
        TeamTwoResult = new TeamResult();
        Score = Score.Zero;
    }

    public TeamResult GetTeamResult(TeamId teamId)
    {
        // Any id other than TeamOne selects team two, so a TeamId outside the two teams silently
        // reads team two's result.
        return teamId == TeamId.TeamOne ? TeamOneResult : TeamTwoResult;
    }
}
