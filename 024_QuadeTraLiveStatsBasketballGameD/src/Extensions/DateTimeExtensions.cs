/*
 * Converts a UTC DateTime to wall-clock time in a given zone by adding that zone's UTC offset and
 * marking the result Unspecified; a null zone returns the value unchanged.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime SpecifyTimeZone(this DateTime utcDateTime, TimeZoneInfo timeZone)
        {
            var timeSpan = timeZone?.GetUtcOffset(utcDateTime);
            return SpecifyTimeZoneOffset(utcDateTime, timeSpan);
        }

        private static DateTime SpecifyTimeZoneOffset(this DateTime utcDateTime, TimeSpan? timeZoneOffset)
        {
            if (!timeZoneOffset.HasValue)
            {
                return utcDateTime;
            }

            // Example: 12:00 UTC in a +02:00 zone gives 14:00 Unspecified.
            return DateTime.SpecifyKind(utcDateTime.Add(timeZoneOffset.Value), DateTimeKind.Unspecified);
        }
    }
}
