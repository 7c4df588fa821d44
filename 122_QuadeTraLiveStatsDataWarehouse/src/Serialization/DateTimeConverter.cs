using System.Globalization;

using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataWarehouse.Serialization
{
    /// <summary>
    /// Serializes DateTime to a fixed, culture-invariant format
    /// </summary>
    public class DateTimeConverter : IsoDateTimeConverter
    {
        /// <summary>
        /// Creates an instance of <see cref="DateTimeConverter"/>
        /// </summary>
        public DateTimeConverter()
        {
            // Quoted separators stay literal, so culture date or time separators never replace
            // them; no offset or fraction is written, so sub-second precision and Kind are lost.
            DateTimeFormat = "yyyy'-'MM'-'dd HH':'mm':'ss";
            Culture = CultureInfo.InvariantCulture;
        }
    }
}
