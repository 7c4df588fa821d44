/*
 * Converts a UTC time into a zone's wall-clock time: the zone's offset for that value is added and
 * the kind is set to Unspecified, so 12:00 with +02:00 becomes 14:00. A null zone returns the
 * input unchanged.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

public static class DateTimeExtensions
{
    public static DateTime SpecifyTimeZone(this DateTime utcDateTime, TimeZoneInfo timeZone)
    {
        TimeSpan? timeZoneOffset = timeZone?.GetUtcOffset(utcDateTime);
        return utcDateTime.SpecifyTimeZoneOffset(timeZoneOffset);
    }
    
    private static DateTime SpecifyTimeZoneOffset(this DateTime utcDateTime, TimeSpan? timeZoneOffset)
    {
        if (timeZoneOffset.HasValue)
        {
            return DateTime.SpecifyKind(utcDateTime.Add(timeZoneOffset.Value), DateTimeKind.Unspecified);
        }

        return utcDateTime;
    }
}
