/*
 * Immutable input for one report run, naming the fixture, the names format and language, and
 * optionally a match time range and a time zone.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    /// <summary>
    /// ReportGeneratorBase holds Default between runs and swaps in the caller's context only while
    /// GenerateReport runs.
    /// </summary>
    public record ReportContext
    {
        public required string FixtureId { get; init; }
        public required NamesFormat NamesFormat { get; init; }
        public required LanguageDto Language { get; init; }
        public MatchTimeRange? TimeRange { get; init; }
        public TimeZoneInfo? TimeZone { get; init; }

        /// <summary>
        /// A new instance on every access; the empty fixture id means no report
        /// is running.
        /// </summary>
        public static ReportContext Default => new()
        {
            FixtureId = string.Empty,
            NamesFormat = NamesFormat.Local,
            Language = LanguageDto.English,
            TimeRange = null,
            TimeZone = null
        };
    }
}
