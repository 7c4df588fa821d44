/*
 * Holds the data for the referee report: half scores, team details, penalty shootout, game
 * information, bookings, goals, penalty kicks, substitutions and key match times. The constructor
 * gives every object and array an empty value, so the template can read them before any data is
 * set.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.RefereeReport;

public sealed class RefereeReportModel : ReportModelBase
{
    public RefereeReportModel()
    {
        ScoringByHalves = new StatsByHalves();
        TeamOneDetails = new TeamDetails();
        TeamTwoDetails = new TeamDetails();
        PenaltyShootoutScoring = new PenaltyShootoutScoring();
        GameInformation = new GameInformation();
        Bookings = [];
        ScoredGoals = [];
        PenaltyKicks = [];
        Substitutions = [];
    }

    public StatsByHalves ScoringByHalves { get; set; }
    public TeamDetails TeamOneDetails { get; set; }
    public TeamDetails TeamTwoDetails { get; set; }
    public PenaltyShootoutScoring PenaltyShootoutScoring { get; set; }
    public GameInformation GameInformation { get; set; }
    public BookingEvent[] Bookings { get; set; }
    public ScoredGoal[] ScoredGoals { get; set; }
    public PenaltyKick[] PenaltyKicks { get; set; }
    public Substitution[] Substitutions { get; set; }
    /// <summary>
    /// These three stay null when the generator finds no matching phase action, for example before
    /// kick-off or before the game ends.
    /// </summary>
    public DateTime? KickOffTime { get; set; }
    public DateTime? FinalWhistleTime { get; set; }
    public TimeSpan? HalfTimeDuration { get; set; }
}
