using System;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Extend DateTime class with some additional methods.
    /// </summary>
    public static class DateTimeExtensions
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        ///     Converts datetime to unix timestamp.
        /// </summary>
        /// <param name="dateTime">Datetime instance to converts.</param>
        /// <returns>Unix timestamp.</returns>
        public static long ToUnixTimestamp(this DateTime dateTime)
        {
            // ToUniversalTime treats Unspecified values as local time. The cast truncates toward
            // zero: 1.9 s after the epoch gives 1, and 1.9 s before it gives -1.
            var span = dateTime.ToUniversalTime() - UnixEpoch;
            return (long) span.TotalSeconds;
        }

        /// <summary>
        ///     Converts datetime kind to UTC without attempting to parse a passed value.
        /// </summary>
        /// <param name="dateTime">Datetime instance to converts.</param>
        /// <returns>Datetime instance in UTC.</returns>
        public static DateTime ChangeKindToUtc(this DateTime dateTime)
        {
            // Relabels the kind without shifting the clock value, so 10:00 local stays 10:00 but
            // is now marked UTC.
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        }
        
        /// <summary>
        ///     Converts datetime kind to UTC without attempting to parse a passed value.
        /// </summary>
        /// <param name="dateTime">Datetime instance to converts.</param>
        /// <returns>Datetime instance in UTC.</returns>
        public static DateTime? ChangeKindToUtc(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }
            return DateTime.SpecifyKind(dateTime.Value, DateTimeKind.Utc);
        }
    }
}
