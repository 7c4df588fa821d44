/*
 * Reads and writes dates with the fixed pattern yyyy-MM-dd HH:mm:ss in the invariant culture,
 * through the base ISO converter.
 */
using System.Globalization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Core.Serialization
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
