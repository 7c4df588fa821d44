/*
 * Holds the data for the full-time report template: team details, box and standard stats per team,
 * play-by-play events, half scores, game information with extra times, and penalty-shootout
 * scoring. The constructor gives every section an empty instance, so a new model has no null
 * sections. FullTimeReportGenerator replaces them all through object-initializer setters.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.FullTimeReport;

public sealed class FullTimeModel : ReportModelBase
{
    public FullTimeModel()
    {
        ScoringByHalves = new StatsByHalves();
        TeamOneDetails = new TeamDetails();
        TeamTwoDetails = new TeamDetails();
        // Starts as the shared empty array, so a model without events has an empty list rather
        // than null.
        GameEvents = Array.Empty<GameEvent>();
        GameInformation = new GameInformation();
        TeamOneStandardStats = new StandardTeamStats();
        TeamTwoStandardStats = new StandardTeamStats();
        TeamOneBoxStats = new TeamBoxStats();
        TeamTwoBoxStats = new TeamBoxStats();
        // Penalty-shootout scoring is the one section HalfTimeModel does not have.
        PenaltyShootoutScoring = new PenaltyShootoutScoring();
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

    public PenaltyShootoutScoring PenaltyShootoutScoring { get; set; }
}
