/*
 * Converts between .NET bool or bool? values and JSON, and accepts several input shapes when
 * reading. On write, the chosen WriteStyle, fixed in the constructor, decides between a JSON
 * boolean and the integers 1/0. On read, it accepts null (only for bool?), JSON booleans, the
 * integers 0 and 1, and the strings "true", "false", "1" and "0" in any letter case. Any other
 * token or value raises JsonSerializationException.
 */
using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class BooleanJsonConverter : JsonConverter
    {
        public enum WriteStyle
        {
            Default,
            Integer
        }
        private readonly WriteStyle writeStyle;

        public BooleanJsonConverter(WriteStyle writeStyle)
        {
            this.writeStyle = writeStyle;
        }

        /// <summary>
        /// The parameterless form uses Default style; GameSetupDataSerializer.ReadSettings builds
        /// its instance this way.
        /// </summary>
        public BooleanJsonConverter() : this(WriteStyle.Default)
        {
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            if (value is bool)
            {
                var boolValue = (bool)value;
                // With Integer style, true is written as 1 and false as 0; Default writes a JSON
                // true/false literal.
                if (writeStyle == WriteStyle.Integer)
                {
                    writer.WriteValue(boolValue ? 1 : 0);
                }
                else
                {
                    writer.WriteValue(boolValue);
                }
            }
            else
            {
                throw new JsonSerializationException($"Unexpected value when converting date. expected bool, got {value}.");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only the nullable target may receive null, whether from a JSON null or from an empty
            // string.
            bool isNullable = objectType == typeof(bool?);
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    if (!isNullable)
                    {
                        throw new JsonSerializationException("Cannot convert null value to bool.");
                    }
                    return null;
                case JsonToken.Boolean:
                    return (bool)reader.Value;
                case JsonToken.Integer:
                    // Only 0 and 1 are accepted, so a token of 2 or -1 throws instead of mapping
                    // to true.
                    switch ((long)reader.Value)
                    {
                        case 0: return false;
                        case 1: return true;
                        default: throw new JsonSerializationException($"Cannot convert {reader.Value} to bool.");
                    }
                case JsonToken.String:
                    // Lowercasing makes matching case-insensitive, so "TRUE" and "False" both
                    // convert, while "yes" or " true" with a space falls to the default branch and
                    // throws.
                    switch (((string)reader.Value).ToLower())
                    {
                        case "true":
                        case "1":
                            return true;
                        case "false":
                        case "0":
                            return false;
                        // An empty string yields null for bool? but throws for plain bool.
                        case "":
                            if (isNullable) return null;
                            throw new JsonSerializationException($"Cannot convert empty string to bool.");
                        default:
                            throw new JsonSerializationException($"Cannot convert \"{reader.Value}\" to bool.");
                    }
                default:
                    throw new JsonSerializationException($"Unexpected token parsing date. Expected Boolean, Integer, or String, got {reader.TokenType}.");
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(bool?);
        }
    }
}
