using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.InVenueFeed.Serialization.Converters
{
    /// <summary>
    /// Writes an enum array as an array of enum names (their EnumMember values where set) and reads
    /// it back, leaving out the names the enum does not know, so a peer on another version can
    /// still list the message types it wants.
    /// </summary>
    public class EnumArrayJsonConverter<TEnum> : JsonConverter
        where TEnum : struct, Enum
    {
        private static readonly StringEnumConverter _enumConverter = new StringEnumConverter();

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TEnum[]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var item in (TEnum[])value)
            {
                _enumConverter.WriteJson(writer, item, serializer);
            }
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var items = new List<TEnum>();
            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                try
                {
                    items.Add((TEnum)_enumConverter.ReadJson(reader, typeof(TEnum), null, serializer));
                }
                catch (JsonSerializationException)
                {
                    // An unknown name is left out.
                }
            }

            return items.ToArray();
        }
    }
}
