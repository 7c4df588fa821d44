using System;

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

        /// <summary>
        /// From the start of period 1 to the end of the last started period (period 1 when none
        /// has started); the clock counts down, so a period starts at its length and ends at zero.
        /// </summary>
        public static MatchTimeRange GetFullMatchTimeRange(TimeSpan regularPeriodLength, Period lastStartedPeriod)
        {
            var lastPeriod = lastStartedPeriod ?? new Period(1);
            return new MatchTimeRange
            {
                From = new PeriodTime(1, false, regularPeriodLength),
                To = new PeriodTime(lastPeriod.Number, lastPeriod.IsOvertime, TimeSpan.Zero)
            };
        }
    }
}
