/*
 * Relabels DateTime values as UTC without changing their ticks, and converts them to Unix
 * milliseconds.
 */
using System;

namespace QuadeTra.LiveStats.Core
{
    public static class DateTimeExtensions
    {
        public static DateTime ToUtcKind(this DateTime dateTime) => DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);

        public static DateTime? ToUtcKind(this DateTime? dateTime) => dateTime?.ToUtcKind();

        /// <summary>
        /// The DateTimeOffset cast treats Local and Unspecified values as local time, so only
        /// Utc-kind values convert with a zero offset.
        /// </summary>
        public static long ToUnixTimeMilliseconds(this DateTime value) => ((DateTimeOffset)value).ToUnixTimeMilliseconds();
    }
}
