/*
 * Reads date-times in the shared text format, then marks them as UTC without shifting the clock
 * value. A null result passes through unchanged.
 */
using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class UtcDateTimeConverter : DateTimeConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object result = base.ReadJson(reader, objectType, existingValue, serializer);
            if (result is DateTime)
            {
                result = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);
            }

            return result;
        }
    }
}
