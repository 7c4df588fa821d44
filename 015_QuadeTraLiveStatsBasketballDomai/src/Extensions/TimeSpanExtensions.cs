/*
 * Reduces a TimeSpan's precision: above one minute it keeps whole seconds, otherwise it keeps the
 * leading digit of the milliseconds.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// The test is strictly greater than 60, so exactly 60 s takes the second branch; 75.8 s
        /// becomes 75 s.
        /// </summary>
        public static TimeSpan RoundedForMoving(this TimeSpan timeSpan) =>
            timeSpan.TotalSeconds > 60
                ? TimeSpan.FromSeconds((int)timeSpan.TotalSeconds)
                : new TimeSpan(
                    timeSpan.Days,
                    timeSpan.Hours,
                    timeSpan.Minutes,
                    timeSpan.Seconds,
                    TakeNDigits(timeSpan.Milliseconds, 1));

        private static int TakeNDigits(int number, int n)
        {
            // Zero returns early because Log10(0) is negative infinity.
            if (number == 0)
            {
                return number;
            }

            // The digit count comes from log10: 678 gives floor(2.83 + 1) = 3, so with n = 1 the
            // result is truncate(678 / 100) = 6.
            var totalDigits = (int)Math.Floor(Math.Log10(number) + 1);
            return totalDigits >= n ? (int)Math.Truncate(number / Math.Pow(10, totalDigits - n)) : number;
        }
    }
}
