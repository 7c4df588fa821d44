using System.Globalization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataWarehouse.Serialization
{
    /// <summary>
    /// Serializes dates as "yyyy-MM-dd".
    /// </summary>
    public sealed class DateConverter : IsoDateTimeConverter
    {
        public DateConverter()
        {
            // No need to use different DateTimeStyles since the JSON date strings coming back
            // from TeleStats are devoid of timezone.
            DateTimeFormat = "yyyy'-'MM'-'dd";
            // Invariant culture keeps the digits and the calendar independent of the machine's
            // regional settings.
            Culture = CultureInfo.InvariantCulture;
        }
    }
}
