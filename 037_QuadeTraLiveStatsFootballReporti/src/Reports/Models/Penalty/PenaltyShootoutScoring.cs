/*
 * Ordered list of shootout rounds, starting empty so a game without a shootout holds no null.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty
{
    public sealed class PenaltyShootoutScoring
    {
        public PenaltyShootoutScoring()
        {
            PenaltyShootouts = Array.Empty<PenaltyShootout>();
        }

        public PenaltyShootout[] PenaltyShootouts { get; set; }
    }
}
