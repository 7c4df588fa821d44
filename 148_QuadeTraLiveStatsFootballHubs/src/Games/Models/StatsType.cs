namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// One kind of statistic whose capture can be marked unreliable; the value is the bit position
    /// of the same kind in the domain's StatsTypes flags.
    /// </summary>
    public enum StatsType
    {
        Score,
        CardYellow,
        CardRed,
        Corner,
        GameTime
    }
}
