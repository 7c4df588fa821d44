namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Has no members.
    /// </summary>
    internal class BlockStatisticsCalculator
    {
    }
}
