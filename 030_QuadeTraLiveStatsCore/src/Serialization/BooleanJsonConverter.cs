/*
 * Maps JSON booleans to and from bool and bool?, accepting a boolean token, the integers 0 and 1,
 * or the strings "true", "false", "1" and "0". The write style picked at construction decides the
 * output form, and the parameterless constructor picks Default. ReadJson checks whether the target
 * is bool?, and only then lets a JSON null or an empty string come back as null.
 */
using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Core.Serialization
{
    /// <summary>
    /// Reads booleans from true/false, 0/1 integers and their string forms; writes either a JSON
    /// bool, 0/1 or the strings "true"/"false".
    /// </summary>
    public sealed class BooleanJsonConverter : JsonConverter
    {
        /// <summary>
        /// Integer and IntegerAndBoolean both write 0 or 1, ToLowerString and String both write
        /// "true" or "false", and Default writes a JSON boolean.
        /// </summary>
        public enum WriteStyle
        {
            Default,
            Integer,
            IntegerAndBoolean,
            ToLowerString,
            String
        }

        private readonly WriteStyle _writeStyle;

        public BooleanJsonConverter(WriteStyle writeStyle)
        {
            _writeStyle = writeStyle;
        }

        public BooleanJsonConverter() : this(WriteStyle.Default)
        {
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            switch (value)
            {
                // A null value is written as JSON null whatever the write style.
                case null:
                    writer.WriteNull();
                    return;
                case bool flag:
                    if (_writeStyle == WriteStyle.Integer || _writeStyle == WriteStyle.IntegerAndBoolean)
                    {
                        writer.WriteValue(flag ? 1 : 0);
                    }
                    else if (_writeStyle == WriteStyle.ToLowerString || _writeStyle == WriteStyle.String)
                    {
                        writer.WriteValue(flag ? "true" : "false");
                    }
                    else
                    {
                        writer.WriteValue(flag);
                    }
                    return;
                default:
                    throw new JsonSerializationException($"Unexpected value when converting date. expected bool, got {value}.");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only a bool? target may receive null, from either a null token or an empty string; a
            // plain bool target throws for both.
            bool isNullable = objectType == typeof(bool?);

            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    if (!isNullable)
                        throw new JsonSerializationException("Cannot convert null value to bool.");
                    return null;

                case JsonToken.Boolean:
                    return (bool) reader.Value;

                case JsonToken.Integer:
                    // Only 0 and 1 convert, so a value such as 2 or -1 throws.
                    switch ((long)reader.Value)
                    {
                        case 0:
                            return false;
                        case 1:
                            return true;
                        default:
                            throw new JsonSerializationException($"Cannot convert {reader.Value} to bool.");
                    }

                case JsonToken.String:
                    string sz = (string)reader.Value;
                    // Lower-casing makes "TRUE" and "True" match "true", and the numeric strings
                    // "1" and "0" are accepted as well.
                    switch (sz.ToLower())
                    {
                        case "true":
                        case "1":
                            return true;
                        case "false":
                        case "0":
                            return false;
                        // An empty string yields null for bool? but throws for bool.
                        case "":
                            if (isNullable)
                                return null;
                            throw new JsonSerializationException("Cannot convert empty string to bool.");
                        default:
                            throw new JsonSerializationException($"Cannot convert \"{reader.Value}\" to bool.");
                    }

                // Token types such as Float, arrays and objects are rejected.
                default:
                    throw new JsonSerializationException($"Unexpected token parsing date. Expected Boolean, Integer, or String, got {reader.TokenType}.");
            }
        }

        /// <summary>
        /// Only bool and bool? are claimed, so other property types never reach this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(bool?);
        }
    }
}
