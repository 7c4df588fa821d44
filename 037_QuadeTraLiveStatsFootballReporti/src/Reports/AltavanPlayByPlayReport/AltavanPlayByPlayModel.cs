/*
 * Holds the data for a play-by-play report: the two teams, each side's starting players, the list
 * of play-by-play actions and the phase the report covers. The constructor fills every collection
 * and team with an empty value, so a model built without data still has no null members.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;

public sealed class AltavanPlayByPlayModel : AltavanReportModelBase
{
    public AltavanPlayByPlayModel()
    {
        HomeTeam = new Team();
        AwayTeam = new Team();
        HomeTeamStarters = [];
        AwayTeamStarters = [];
        PlayByPlayActions = [];
    }

    public Team HomeTeam { get; set; }
    public Team AwayTeam { get; set; }
    public Player[] HomeTeamStarters { get; set; }
    public Player[] AwayTeamStarters { get; set; }
    public Phase ReportPhase { get; init; }
    public IReadOnlyList<PlayByPlayAction> PlayByPlayActions { get; set; }
    /// <summary>
    /// True only when the report covers the first half; any other phase turns these sections off.
    /// </summary>
    public bool ShowFirstPhaseSections => ReportPhase == Phase.FirstHalf;
}
