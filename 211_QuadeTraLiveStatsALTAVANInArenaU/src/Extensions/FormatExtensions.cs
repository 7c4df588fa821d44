using System;
using System.Globalization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions
{
    /// <summary>
    /// Clock, date and time texts in the forms the ALTAVAN XML and PAK outputs carry.
    /// </summary>
    public static class FormatExtensions
    {
        private static readonly CultureInfo EnUsCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Whole minutes and seconds, "mm:ss"; minutes go past 59 (95:30).
        /// </summary>
        public static string ToXmlClockFormat(this TimeSpan time)
            => $"{((int)time.TotalMinutes):D2}:{time.Seconds:D2}";

        public static string ToXmlClockHourMinuteFormat(this TimeSpan time)
            => $"{time.Hours:D2}:{time.Minutes:D2}";

        public static string ToXmlPbPTextFormat(this TimeSpan time)
            => $"[{time.ToXmlClockFormat()}]";

        public static string ToXmlDateFormat(this DateTime dateTime)
            => dateTime.ToString("MM/dd/yyyy", EnUsCulture);

        public static string ToPakDateFormat(this DateTime dateTime)
            => dateTime.ToString("MM/dd/yy", EnUsCulture);

        public static string ToPakTimeFormat(this DateTime dateTime)
            => dateTime.ToString("hh:mm tt", EnUsCulture);

        public static string ToPakHoursMinutesFormat(this TimeSpan time)
            => $"{(int)time.TotalHours:0}:{time.Minutes:00}";
    }
}
