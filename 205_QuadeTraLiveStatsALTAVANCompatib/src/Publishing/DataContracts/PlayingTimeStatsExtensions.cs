using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    /// <summary>
    /// Shared minutes-rounding logic for Statistics and StatsByPeriod.
    /// </summary>
    public static class PlayingTimeStatsExtensions
    {
        /// <summary>
        /// Update the indicator of the playing time with shortest fractional part
        /// MinutesPlayed is assumed to be correctly included.
        /// </summary>
        /// <remarks>
        /// IsTeamStatistics ignored as required by the caller.
        /// </remarks>
        public static void UpdateSecondsPlayedIndicator(this IPlayingTimeStats stats)
        {
            // Gap between exact and rounded minutes in seconds; e.g. 12.3 minutes rounds to 12,
            // giving 18 seconds and "+".
            var seconds = TimeSpan.FromMinutes(stats.TotalMinutesPlayed - stats.MinutesPlayed).TotalSeconds;
            // Below half a second gives null, so "sec" is omitted; 11.6 minutes rounds to 12,
            // giving -24 seconds and "-".
            stats.SecondsPlayedIndicator = Math.Abs(seconds) < 0.5 ? null : seconds > 0 ? "+" : "-";
        }
    }
}
