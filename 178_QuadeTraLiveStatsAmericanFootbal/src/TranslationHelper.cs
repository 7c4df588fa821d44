/*
 * Extension methods that turn a down into its digit string and a time span into minutes and
 * seconds for display.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    public static class TranslationHelper
    {
        /// <summary>
        /// Returns an empty string for a null down, "1"–"4" for the four downs, and throws for any
        /// other value.
        /// </summary>
        public static string GetDownNumberName(this DownNumber? downNumber)
        {
            if (downNumber == null)
            {
                return "";
            }

            switch (downNumber)
            {
                case DownNumber.First:
                    return "1";
                case DownNumber.Second:
                    return "2";
                case DownNumber.Third:
                    return "3";
                case DownNumber.Fourth:
                    return "4";
                default:
                    throw new ArgumentOutOfRangeException(nameof(downNumber), downNumber, null);
            }
        }

        /// <summary>
        /// A null value becomes TimeSpan.Zero and is formatted as "00:00".
        /// </summary>
        public static string GetTimeString(this TimeSpan? timeSpan)
        {
            return timeSpan.GetValueOrDefault().GetTimeString();
        }

        /// <summary>
        /// Shows only the minutes and seconds components, so hours are dropped: 1:05:07 is
        /// formatted as "05:07".
        /// </summary>
        public static string GetTimeString(this TimeSpan timeSpan)
        {
            return timeSpan.ToString(@"mm\:ss");
        }
    }
}
