/*
 * Scales a TimeSpan by an integer through its ticks, so 45 minutes times 2 gives exactly 90
 * minutes.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions
{
    public static class TimeSpanExtensions
    {
        public static TimeSpan MultiplyBy(this TimeSpan time, int multiplier)
        {
            return TimeSpan.FromTicks(time.Ticks * multiplier);
        }
    }
}
