/*
 * Holds the data for the player and team statistics report. For each of the two teams it keeps the
 * team details, the standard statistics and the box statistics, plus scoring by halves and the
 * penalty shootout result. The generator in this folder fills it in one object initializer.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.PlayerTeamStatisticsReport;

public sealed class PlayerTeamStatisticsModel : ReportModelBase
{
    /// <summary>
    /// Sets empty defaults so that a model created without the initializer has blank sections
    /// rather than null ones. PenaltyShootoutScoring is not set here and keeps whatever the
    /// initializer assigns.
    /// </summary>
    public PlayerTeamStatisticsModel()
    {
        TeamOneDetails = new TeamDetails();
        TeamTwoDetails = new TeamDetails();
        ScoringByHalves = new StatsByHalves();
        TeamOneStandardStats = new StandardTeamStats();
        TeamTwoStandardStats = new StandardTeamStats();
        TeamOneBoxStats = new TeamBoxStats();
        TeamTwoBoxStats = new TeamBoxStats();
    }

    public TeamDetails TeamOneDetails { get; set; }
    public TeamDetails TeamTwoDetails { get; set; }
    public StatsByHalves ScoringByHalves { get; set; }
    public StandardTeamStats TeamOneStandardStats { get; set; }
    public StandardTeamStats TeamTwoStandardStats { get; set; }
    public TeamBoxStats TeamOneBoxStats { get; set; }
    public TeamBoxStats TeamTwoBoxStats { get; set; }
    public PenaltyShootoutScoring PenaltyShootoutScoring { get; set; }
}
