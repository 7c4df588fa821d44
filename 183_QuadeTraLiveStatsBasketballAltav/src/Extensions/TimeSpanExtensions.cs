/*
 * Trims a TimeSpan's precision: whole seconds above one minute, otherwise only the leading digit
 * of the millisecond part.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions
{
    /// <summary> Contains extensions for timespan conversions</summary>
    public static class TimeSpanExtensions
    {
        public static TimeSpan RoundedForMoving(this TimeSpan timeSpan)
        {
            if (timeSpan.TotalSeconds > 60)
            {
                // The int cast drops the fraction: 75.9 s becomes 75 s.
                return TimeSpan.FromSeconds((int)timeSpan.TotalSeconds);
            }

            return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds,
                                TakeNDigits(timeSpan.Milliseconds, 1));
        }

        private static int TakeNDigits(int number, int n)
        {
            // Log10 of zero is negative infinity, so zero returns early.
            if (number == 0) return number;

            var i = (int)Math.Floor(Math.Log10(number) + 1); //number of digits in 'number'

            if (i >= n)
            {
                // Example: 678 has 3 digits; with n = 1 it is divided by 10^2 and truncated,
                // giving 6.
                return (int)Math.Truncate(number / Math.Pow(10, i - n)); //truncate redundant digits
            }

            return number;
        }
    }
}
