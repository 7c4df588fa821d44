/*
 * Json.NET converter used only for serialization. CanRead is false, so the serializer does not use
 * ReadJson, which throws if it is ever called.
 */
using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// Writes a ShirtNumber as its trimmed string value, so "07" stays "07"; write-only.
    /// </summary>
    public class ShirtNumberConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value is written as a JSON null.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // Writes the text, not the parsed number, so "00" and "0" stay distinct in the output.
            writer.WriteValue(((ShirtNumber)value).Value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead => false;

        /// <summary>
        /// Matches the exact ShirtNumber type only.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ShirtNumber);
        }
    }
}
