/*
 * Builds a custom TimeZoneInfo for a fixed UTC offset under a new GUID id; any exception, such as
 * an offset beyond ±14 hours, yields null.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
{
    public static class TimeSpanExtensions
    {
        public static TimeZoneInfo ToTimeZoneInfo(this TimeSpan timeSpan)
        {
            var randomGuid = Guid.NewGuid().ToString();
            try
            {
                return TimeZoneInfo.CreateCustomTimeZone(randomGuid, timeSpan, null, null);
            }
            catch
            {
                return null;
            }
        }
    }
}
