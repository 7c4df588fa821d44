/*
 * String-formatting helpers for the outgoing XML and fixed-width text formats, plus small
 * conversions between the home and away enums and the person-name formats they use.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Extensions
{
    using System;
    using System.Globalization;
    using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

    public static class Extensions
    {
        /// <summary>
        /// A fixed culture keeps AM/PM markers and date separators the same on every host, whatever
        /// its regional settings.
        /// </summary>
        private static readonly CultureInfo EnUsCulture = CultureInfo.GetCultureInfo("en-US");

        public static string ToXmlClockFormat(this TimeSpan time)
        {
            // Uses whole total minutes, so hours fold in: 1 h 5 min 30 s gives "65:30".
            var minutes = ((int)time.TotalMinutes).ToString("D2");
            var seconds = time.Seconds.ToString("D2");
            return $"{minutes}:{seconds}";
        }

        public static string ToXmlClockHourMinuteFormat(this TimeSpan time)
        {
            // Uses the Hours component only, so whole days drop out: 25 h 10 min gives "01:10".
            var hours = time.Hours.ToString("D2");
            var minutes = time.Minutes.ToString("D2");
            return $"{hours}:{minutes}";
        }

        public static string ToXmlPbPTextFormat(this TimeSpan time)
        {
            return $"[{time.ToXmlClockFormat()}]";
        }

        public static string ToXmlDateFormat(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yyyy", EnUsCulture);
        }

        public static string ToPakDateFormat(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yy", EnUsCulture);
        }

        public static string ToPakTimeFormat(this DateTime dateTime)
        {
            // 12-hour clock with AM/PM: 14:05 gives "02:05 PM".
            return dateTime.ToString("hh:mm tt", EnUsCulture);
        }

        public static string ToPakHoursMinutesFormat(this TimeSpan time)
        {
            // Uses total hours with no upper limit: 26 h 5 min gives "26:05", with the minutes
            // always two digits.
            var totalHours = (int)time.TotalHours;
            var totalMinutes = time.Minutes;

            return string.Format("{0:0}:{1:00}", totalHours, totalMinutes);
        }
    }

    public static class HomeAwayExtensions
    {
        public static XmlHomeAway Opponent(this XmlHomeAway homeAway)
        {
            // Any value other than Away maps to Away.
            return homeAway == XmlHomeAway.Away ? XmlHomeAway.Home : XmlHomeAway.Away;
        }
    }

    public static class PersonExtensions
    {
        public static string FullName(this Person person)
        {
            // Gives "Last, First " with a trailing space; CheckName instead gives "LAST,FIRST"
            // with no space.
            return person.LastName + ", " + person.FirstName + " ";
        }

        public static string CheckName(this Person person)
        {
            return $"{person.LastName},{person.FirstName}".ToUpper();
        }
    }

    internal static class StringExtensions
    {
        /// <summary>
        /// Pads, then cuts to exactly length characters. For example, "abc" with length 5 gives
        /// "abc  ", and "7" with length 3, fill '0' and Left gives "007". Cutting always keeps the
        /// leading characters, so "abcdef" with length 3 gives "abc" in either direction. A null
        /// text gives length fill characters.
        /// </summary>
        public static string GetSubstringFilledIfShorterOrNull(this string text, int length, char emptyFill = ' ',
            PadDirection direction = PadDirection.Right)
        {
            if (text == null)
            {
                return new string(emptyFill, length);
            }

            if (direction == PadDirection.Left)
            {
                return text.PadLeft(length, emptyFill)
                    .Substring(0, length);
            }

            return text.PadRight(length, emptyFill)
                .Substring(0, length);
        }

        public static string AppendZeroByteCharacter(this string text)
        {
            // Appends a single U+0000 character to the end of the text.
            return text + '\u0000';
        }
    }

    public static class TimeSpanExtensions
    {
        public static TimeSpan MultiplyBy(this TimeSpan time, int multiplier)
        {
            // Multiplies raw ticks, so 90 s times 3 gives 270 s.
            return TimeSpan.FromTicks(time.Ticks * multiplier);
        }
    }
    
    public static class TeamIdTranslator
    {
        public static XmlHomeAway Translate(TeamAdvantage teamAdvantage)
        {
            // Any advantage other than Away is treated as Home.
            return teamAdvantage == TeamAdvantage.Away ? XmlHomeAway.Away : XmlHomeAway.Home;
        }
    }
}
