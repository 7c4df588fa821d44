using System.Linq;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// Model holding the shots and shot statistics of a team for the shot chart.
/// </summary>
public class ShotChartTeamModel : BaseShotReportTeamModel
{
    /// <summary>
    /// List of all shots attempted.
    /// </summary>
    public ShotInfo[] Shots { get; set; }

    /// <summary>
    /// List of all made field goal shots associated with the player.
    /// </summary>
    public ShotInfo[] MadeFieldGoals => Shots.Where(s => s.Location is not null && s.IsMade && s.PlayerId is not null).ToArray();

    /// <summary>
    /// List of all missed field goal shots associated with the player.
    /// </summary>
    public ShotInfo[] MissedFieldGoals => Shots.Where(s => s.Location is not null && !s.IsMade && s.PlayerId is not null).ToArray();

    /// <summary>
    /// The constructor that initializes the shots and field/player stats associated with the shots.
    /// </summary>
    /// <param name="shotsCollection">List of shots attempted.</param>
    public ShotChartTeamModel(ShotInfo[] shotsCollection) : base(shotsCollection)
    {
        // Keeps its own copy, so later changes to the caller's array do not alter the chart.
        Shots = shotsCollection.ToArray();
    }
}
