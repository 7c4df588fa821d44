/*
 * Reads dates through the inherited fixed-format parser, then labels any DateTime result as UTC;
 * other results pass through unchanged.
 */
using System;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DataWarehouse.Serialization
{
    /// <summary>
    /// Converts a UTC date to/from its Json format.
    /// </summary>
    public class UtcDateTimeConverter : DateTimeConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object baseResult = base.ReadJson(reader, objectType, existingValue, serializer);
            if (baseResult is DateTime dateResult)
            {
                // SpecifyKind relabels without shifting the clock, so a parsed 12:00 stays 12:00,
                // now marked as UTC.
                baseResult = DateTime.SpecifyKind(dateResult, DateTimeKind.Utc);
            }
            return baseResult;
        }
    }
}
