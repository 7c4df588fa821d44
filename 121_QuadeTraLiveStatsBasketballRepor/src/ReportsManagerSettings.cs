/*
 * An immutable record whose ReportsTimeZone must be set when it is created.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public sealed record ReportsManagerSettings
    {
        public required TimeZoneInfo ReportsTimeZone { get; init; }
    }
}
