/*
 * Accumulates team and opponent box-score figures for one lineup and derives the display values
 * from the running totals. AddStats can be called repeatedly, once per stint, and each call adds
 * to every counter. The derived properties such as difference, points per minute and points per
 * possession are recomputed on each read. GetDisplayName builds the lineup label from the players
 * of a team model whose ids are in PlayerIds.
 */
using System.Text;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class RotationStatisticsBase
{
    public IEnumerable<long> PlayerIds { get; set; }
    public int FieldGoalAttemptsCount { get; private set; }
    public int FreeThrowAttemptsCount { get; private set; }
    public TimeSpan PlayingTime { get; private set; }
    public int TeamPoints { get; private set; }
    public int OpponentPoints { get; private set; }
    public int Difference => TeamPoints - OpponentPoints;
    /// <summary>
    /// Returns 0 when no playing time has accumulated, which avoids dividing by zero minutes.
    /// </summary>
    public double PointsPerMinute => PlayingTime.TotalMinutes == 0 ? 0 : TeamPoints / PlayingTime.TotalMinutes;
    public int OffensiveRebounds { get; private set; }
    public int Rebounds { get; private set; }
    public int Steals  { get; private set; }
    public int Turnovers { get; private set; }
    public int Assists { get; private set; }

    public string ScoreDisplay => $"{TeamPoints}-{OpponentPoints}";

    /// <summary>
    /// Divides points by estimated possessions, computed as FGA + 0.44 × FTA − offensive rebounds +
    /// turnovers. For example, 20 points with 15 FGA, 5 FTA, 2 offensive rebounds and 3 turnovers
    /// gives 15 + 2.2 − 2 + 3 = 18.2 possessions and about 1.10 points per possession.
    /// </summary>
    private double pointsPerPossessionCalculated =>
        (double)TeamPoints / 
        (FieldGoalAttemptsCount + 0.44 * FreeThrowAttemptsCount - OffensiveRebounds + Turnovers);

    /// <summary>
    /// A 0/0 result, such as no points and an estimate of zero possessions, yields NaN, and this
    /// property reports it as 0.
    /// </summary>
    public double PointsPerPossession =>
        double.IsNaN(pointsPerPossessionCalculated) 
            ? 0
            : pointsPerPossessionCalculated;
    
    /// <summary>
    /// Updates statistics
    /// </summary>
    /// <param name="entry">Team statistics</param>
    /// <param name="opponentEntry">Opponent Statistics</param>
    public void AddStats(TeamEntry entry, TeamEntry opponentEntry)
    {
        // Each call adds one box-score slice to the running totals. Repeated calls for separate
        // stints of the same lineup therefore sum their figures.
        FieldGoalAttemptsCount += entry.FieldGoals.AttemptedShotsCount;
        FreeThrowAttemptsCount += entry.FreeThrows.AttemptedShotsCount;
        TeamPoints += entry.Points;
        OpponentPoints += opponentEntry.Points;
        Rebounds += entry.TotalReboundsCount;
        OffensiveRebounds += entry.TotalOffensiveReboundsCount;
        Steals += entry.StealsCount;
        Turnovers += entry.TotalTurnoversCount;
        Assists += entry.AssistsCount;
        // Only one fifth of the entry's playing time is added. For example, an entry with 10
        // minutes of playing time adds 2 minutes here.
        PlayingTime += TimeSpan.FromMilliseconds(entry.PlayingTime.TotalMilliseconds / 5);
    }

    public string GetDisplayName<T>(TeamModel<T> team, NamesFormat namesFormat, bool rtl) where T : RotationStatisticsBase
    {
        var sb = new StringBuilder();

        // Players are matched by id and come out in the team's roster order, not in the order of
        // PlayerIds. Ids that are not on the roster are skipped.
        var rotationPlayers = team.GetPlayers(PlayerIds);

        // U+200F is the right-to-left mark and U+200E is the left-to-right mark. One of them is
        // placed before each player entry so that mixed-direction text keeps its order.
        var rtlMarker = rtl ? "\u200F" : "\u200E";

        foreach (var player in rotationPlayers)
        {
            sb.Append(rtlMarker);
            sb.Append(player.ShirtNumber);
            sb.Append("- ");
            sb.Append(player.ShortName(namesFormat));
            // Every entry, including the last, ends with "/ ", so the label carries a trailing
            // separator.
            sb.Append("/ ");
        }

        return sb.ToString();
    }
}
