/*
 * Formats dates and times as invariant-culture strings for the XML feed. The nullable overloads
 * pass null through and otherwise delegate to the non-null ones.
 */
using System;
using System.Globalization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators
{
    public static class DateTimeTranslator
    {
        public static string? TranslateDate(DateTime? date)
        {
            if (!date.HasValue)
            {
                return null;
            }

            return TranslateDate(date.Value);
        }

        public static string TranslateDate(DateTime date)
        {
            // Month and day are two digits each and the year has four, separated by slashes.
            return date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        public static string? TranslateTime(DateTime? date)
        {
            if (!date.HasValue)
            {
                return null;
            }

            return TranslateTime(date.Value);
        }

        public static string TranslateTime(DateTime date)
        {
            // Uses a 12-hour clock with AM/PM, so 14:05 becomes "02:05 PM".
            return date.ToString("hh:mm tt", CultureInfo.InvariantCulture);
        }
    }
}
