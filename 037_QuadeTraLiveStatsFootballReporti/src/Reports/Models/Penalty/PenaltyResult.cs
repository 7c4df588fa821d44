namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;

/// <summary>
/// What became of a shootout kick, as the reports show it.
/// </summary>
public enum PenaltyResult
{
    Scored,
    Saved,
    Missed,
    RebondPost
}
