/*
 * Floors a TimeSpan's total seconds, e.g. 1.9 seconds gives 1.
 */
using System;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    public static class TimeSpanExtensions
    {
        public static double FloorToSeconds(this TimeSpan time) => Math.Floor(time.TotalSeconds);
    }
}
