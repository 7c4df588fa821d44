namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations
{
    /// <summary>
    /// The line a playing position belongs to, by which the reports group players.
    /// </summary>
    public enum PlayingRole
    {
        None,
        GoalKeeper,
        Defender,
        Midfielder,
        Forward
    }
}
