/*
 * Reads and writes date-times as year-month-day hours:minutes:seconds in 24-hour,
 * invariant-culture form, with no zone or fraction.
 */
using System.Globalization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class DateTimeConverter : IsoDateTimeConverter
    {
        public DateTimeConverter()
        {
            DateTimeFormat = "yyyy'-'MM'-'dd HH':'mm':'ss";
            Culture = CultureInfo.InvariantCulture;
        }
    }
}
