/*
 * Static helpers that turn values into report text. When a value is its type's default or null,
 * they return empty or caller-chosen text instead of printing zeros or blanks. The default checks
 * compare against default(T) with object.Equals, and the FormatIfNotNull overloads test for null
 * or a missing nullable value. The time helpers turn TimeSpans into minute-second text or
 * match-clock labels with added time.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class Formatter
    {
        public static string ToStringOrEmptyIfDefault<T>(T value)
        {
            return ToStringOrValueIfDefault(value, string.Empty);
        }

        public static string ToStringOrValueIfDefault<T>(T value, string defaultValue)
        {
            // Value equality against default(T): zero, false, or a zero struct all count as
            // default. A null reference value also counts as default.
            var defaultT = default(T);

            return !Equals(value, defaultT) ? value.ToString() : defaultValue;
        }

        public static string ToStringOrEmptyIfDefault<T>(T value, string format)
        {
            var defaultT = default(T);

            return !Equals(value, defaultT) ? string.Format(format, value) : string.Empty;
        }

        public static string ToStringOrEmptyIfAllDefault<T>(string format, params T[] values)
        {
            var defaultT = default(T);

            // An empty values array counts as all default and yields an empty string. Otherwise
            // each value becomes its own numbered placeholder argument.
            return !values.All(v => Equals(v, defaultT))
                ? string.Format(format, values.Cast<object>().ToArray())
                : string.Empty;
        }

        public static string ToMinutesAndSeconds(string format, TimeSpan timeSpan)
        {
            // Splits the span into whole minutes and leftover seconds, both truncated, so 125.7
            // seconds gives the arguments 2 and 5.
            var minutes = ((int)timeSpan.TotalMinutes).Minutes();
            var seconds = timeSpan - minutes;
            return string.Format(format, (int)minutes.TotalMinutes, (int)seconds.TotalSeconds);
        }

        public static string ToGameEventTime(TimeSpan eventTime, TimeSpan phaseLength)
        {
            // Rounds up to the started minute, and any minutes beyond the phase length show as
            // added time. For a 45-minute phase, 46.5 minutes gives 45+2' and 30.2 minutes gives
            // 31'.
            var rawTimeInMinutes = (int)Math.Ceiling(eventTime.TotalMinutes);
            var lengthInMinutes = (int)phaseLength.TotalMinutes;

            var injuryTime = rawTimeInMinutes - lengthInMinutes;

            return injuryTime > 0
                ? $"{rawTimeInMinutes - injuryTime}+{injuryTime}'"
                : $"{rawTimeInMinutes}'";
        }

        /// <summary>
        /// For a non-nullable value type the null test never fails, so format is always called.
        /// </summary>
        public static string FormatIfNotNull<T>(this T value, Func<T, string> format)
        {
            return value != null ? format(value) : string.Empty;
        }

        public static string FormatIfNotNull<T>(T? value, Func<T, string> format)
            where T : struct
        {
            return value.HasValue ? format(value.Value) : string.Empty;
        }

        public static string FormatIfNotNull<T>(T value, string format)
        {
            return FormatIfNotNull(value, v => string.Format(format, v));
        }
    }
}
