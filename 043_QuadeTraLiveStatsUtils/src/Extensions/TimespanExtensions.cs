using System;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Extensions for the <see cref="TimeSpan" /> class.
    /// </summary>
    public static class TimespanExtensions
    {
        /// <summary>
        ///     Multiplies a timespan by a factor.
        /// </summary>
        /// <param name="duration">Duration to multiplay.</param>
        /// <param name="factor">Number of times.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents the multiplied time interval.</returns>
        public static TimeSpan Multiply(this TimeSpan duration, double factor)
        {
            // Truncates to whole ticks: 3 ticks times 0.5 gives 1 tick. A product beyond the long
            // range gives an unspecified value, because the cast is unchecked.
            return TimeSpan.FromTicks((long) (duration.Ticks*factor));
        }

        /// <summary>
        ///     Adds milliseconds to current value.
        /// </summary>
        /// <param name="milliseconds">Number of milliseconds to add.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents number of milliseconds added.</returns>
        public static TimeSpan Milliseconds(this int milliseconds)
        {
            // These read as units on an int, for example 5.Seconds() is a five-second span;
            // nothing is added to an existing value.
            return TimeSpan.FromMilliseconds(milliseconds);
        }

        /// <summary>
        ///     Adds seconds to current value.
        /// </summary>
        /// <param name="seconds">Number of seconds to add.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents number of seconds added.</returns>
        public static TimeSpan Seconds(this int seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        ///     Adds minutes to current value.
        /// </summary>
        /// <param name="minutes">Number of minutes to add.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents number of minutes added.</returns>
        public static TimeSpan Minutes(this int minutes)
        {
            return TimeSpan.FromMinutes(minutes);
        }

        /// <summary>
        ///     Adds hours to current value.
        /// </summary>
        /// <param name="hours">Number of hours to add.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents number of hours added.</returns>
        public static TimeSpan Hours(this int hours)
        {
            return TimeSpan.FromHours(hours);
        }

        /// <summary>
        ///     Adds days to current value.
        /// </summary>
        /// <param name="days">Number of days to add.</param>
        /// <returns>A <see cref="TimeSpan" /> object that represents number of days added.</returns>
        public static TimeSpan Days(this int days)
        {
            return TimeSpan.FromDays(days);
        }
    }
}
