using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Holds no members, so it adds no pass break-up statistics.
    /// </summary>
    public class PassBreakUpStatisticsCalculator
    {
    }
}
