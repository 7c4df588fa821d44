namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// A stretch of the game clock; a null end stands for the start or the latest moment of the
    /// match.
    /// </summary>
    public class MatchTimeRange
    {
        public PeriodTime From { get; set; }

        public PeriodTime To { get; set; }
    }
}
