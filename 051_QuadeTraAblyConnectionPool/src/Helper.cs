/*
 * Supplies the current UTC time truncated to whole seconds.
 */
using System;

namespace QuadeTra.Ably.ConnectionPool
{
    internal static class Helper
    {
        public static DateTime GetCurrentPointInTime()
        {
            var utcNow = DateTime.UtcNow;
            // Dropping sub-second ticks turns 12:00:05.870 into 12:00:05; the rebuilt value has
            // DateTimeKind.Unspecified.
            return new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, utcNow.Hour, utcNow.Minute, utcNow.Second);
        }
    }
}
