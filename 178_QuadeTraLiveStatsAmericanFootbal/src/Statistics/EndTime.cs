/*
 * Pairs a period with a time value to mark the point at which something ended.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public class EndTime
    {
        public Period Period { get; }
        public TimeSpan Time { get; }

        public EndTime(Period period, TimeSpan time)
        {
            Period = period;
            Time = time;
        }
    }
}
