/*
 * Parses dates with the fixed-format base converter, then marks every parsed DateTime as UTC.
 */
using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Core.Serialization
{
    public sealed class UtcDateTimeConverter : DateTimeConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object value = base.ReadJson(reader, objectType, existingValue, serializer);

            switch (value)
            {
                case DateTime dateTime:
                    // SpecifyKind relabels the kind without shifting the clock value; null and
                    // non-DateTime results pass through unchanged.
                    value = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
                    break;
            }

            return value;
        }
    }
}
