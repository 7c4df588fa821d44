/*
 * Labels one phase's Stats with its display name; both are set once at construction.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats
{
    using QuadeTra.LiveStats.Football.Shared.Statistics;

    public sealed class HalfStats
    {
        public HalfStats(string phaseName, Stats stats)
        {
            PhaseName = phaseName;
            Stats = stats;
        }

        public string PhaseName { get; }
        public Stats Stats { get; }
    }
}
