/*
 * Ordered per-phase statistics; the parameterless constructor gives an empty array instead of
 * null.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats
{
    public sealed class StatsByHalves
    {
        public StatsByHalves():
            this(Array.Empty<HalfStats>())
        {}

        public StatsByHalves(HalfStats[] stats)
        {
            HalvesStats = stats;
        }

        public HalfStats[] HalvesStats { get; }
    }
}
