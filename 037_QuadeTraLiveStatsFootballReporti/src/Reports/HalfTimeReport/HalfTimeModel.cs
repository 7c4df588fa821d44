/*
 * Holds the data for the half-time report template: team details, box and standard stats per team,
 * play-by-play events, half scores and game information with extra times. It has the same sections
 * as the full-time model except penalty-shootout scoring. The constructor gives every section an
 * empty instance, so a new model has no null sections. HalfTimeReportGenerator overwrites them.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.HalfTimeReport;

public sealed class HalfTimeModel : ReportModelBase
{
    public HalfTimeModel()
    {
        ScoringByHalves = new StatsByHalves();
        TeamOneDetails = new TeamDetails();
        TeamTwoDetails = new TeamDetails();
        // Starts as the shared empty array, so a model without events lists none instead of null.
        GameEvents = Array.Empty<GameEvent>();
        GameInformation = new GameInformation();
        TeamOneStandardStats = new StandardTeamStats();
        TeamTwoStandardStats = new StandardTeamStats();
        TeamOneBoxStats = new TeamBoxStats();
        TeamTwoBoxStats = new TeamBoxStats();
    }

    public StatsByHalves ScoringByHalves { get; set; }

    public TeamDetails TeamOneDetails { get; set; }

    public TeamDetails TeamTwoDetails { get; set; }

    public GameInformation GameInformation { get; set; }

    public GameEvent[] GameEvents { get; set; }

    public StandardTeamStats TeamOneStandardStats { get; set; }

    public StandardTeamStats TeamTwoStandardStats { get; set; }

    public TeamBoxStats TeamOneBoxStats { get; set; }

    public TeamBoxStats TeamTwoBoxStats { get; set; }
}
