namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults
{
    /// <summary>
    /// How a match stands for the box score: not ended, won and lost, or drawn.
    /// </summary>
    public enum MatchResult
    {
        InProgress,
        WinLoss,
        Tie
    }
}
