/*
 * Reads and writes dates as year-month-day only, in invariant culture, for properties that carry
 * no time of day.
 */
using System.Globalization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class DateConverter : IsoDateTimeConverter
    {
        public DateConverter()
        {
            DateTimeFormat = "yyyy'-'MM'-'dd";
            Culture = CultureInfo.InvariantCulture;
        }
    }
}
