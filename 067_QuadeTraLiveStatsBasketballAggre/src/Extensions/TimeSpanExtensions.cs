using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

public static class TimeSpanExtensions
{
    /// <summary>
    /// Returns null when the offset is rejected. A fresh Guid id makes each call's zone distinct.
    /// </summary>
    public static TimeZoneInfo ToTimeZoneInfo(this TimeSpan timeSpan)
    {
        var id = Guid.NewGuid().ToString();
        try
        {
            return TimeZoneInfo.CreateCustomTimeZone(id, timeSpan, null, null);
        }
        catch
        {
            // TimeZoneInfo.CreateTimezone could throw exception if timeSpan are not in a desired range
            // https://learn.microsoft.com/en-us/dotnet/api/system.timezoneinfo.createcustomtimezone?view=net-7.0#exceptions
            return null;
        }
    }
}
