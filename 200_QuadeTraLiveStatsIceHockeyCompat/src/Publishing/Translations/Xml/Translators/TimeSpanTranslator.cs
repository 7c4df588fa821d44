/*
 * Formats time spans as clock strings for the XML feed.
 */
using System;
using System.Globalization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators
{
    public static class TimeSpanTranslator
    {
        /// <summary>
        /// Only the hours component is used, so whole days are dropped: 1 day 2 hours 5 minutes
        /// gives "02:05".
        /// </summary>
        public static string ToTimeString(TimeSpan timeSpan) => timeSpan.ToString("hh\\:mm", CultureInfo.InvariantCulture);

        public static string? ToGameClockString(TimeSpan? gameClock)
        {
            if (!gameClock.HasValue)
            {
                return null;
            }

            return ToGameClockString(gameClock.Value);
        }

        /// <summary>
        /// Minutes are total minutes truncated, so they can exceed 59: 75 minutes 7 seconds gives
        /// "75:07".
        /// </summary>
        public static string ToGameClockString(TimeSpan gameClock) => $"{(int)gameClock.TotalMinutes:D2}:{gameClock.Seconds:D2}";

        /// <summary>
        /// The "f" adds tenths of a second, truncated: 42.37 seconds gives "00:42.3".
        /// </summary>
        public static string ToGameClockWithMillisecondsString(TimeSpan gameClock) => $"{(int)gameClock.TotalMinutes:D2}:{gameClock:ss\\.f}";
    }
}
