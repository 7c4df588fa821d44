/*
 * Converts TimeSpan and TimeSpan? to and from JSON strings using one exact custom format. That
 * format comes from the constructor, or defaults to minutes, seconds and hundredths. Writing
 * formats the value with the invariant culture. Reading accepts only null or string tokens, and
 * for a nullable target a null token or an empty string gives null.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Core.Serialization
{
    public sealed class TimeSpanConverter : JsonConverter
    {
        /// <summary>
        /// Default output for one minute and 2.34 seconds is "01:02:34"; mm is only the minutes
        /// component, so hours and days are not written.
        /// </summary>
        private const string DefaultTimeSpanFormat = "mm':'ss':'ff";

        private static readonly CultureInfo _defaultCulture = CultureInfo.InvariantCulture;

        private readonly string _timeSpanFormat;

        /// <summary>
        /// Leaves the format null, so both read and write fall back to DefaultTimeSpanFormat.
        /// </summary>
        public TimeSpanConverter()
        {
        }

        public TimeSpanConverter(string format)
        {
            _timeSpanFormat = format;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string formattedValue;
            switch (value)
            {
                case TimeSpan timeSpan:
                    // Any value that is not a TimeSpan, null included, reaches the default branch
                    // and throws.
                    formattedValue = timeSpan.ToString(_timeSpanFormat ?? DefaultTimeSpanFormat, _defaultCulture);
                    break;
                default:
                    throw new JsonSerializationException("Unexpected value when converting time. " + $"Expected TimeSpan, got {value}.");
            }

            writer.WriteValue(formattedValue);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            bool isNullable = IsNullableType(objectType);

            if (reader.TokenType == JsonToken.Null)
            {
                if (!isNullable)
                    throw new JsonSerializationException("Cannot convert null value to TimeSpan.");
                return null;
            }

            if (reader.TokenType != JsonToken.String)
            {
                throw new JsonSerializationException("Unexpected token parsing time. " + $"Expected String, got {reader.TokenType}.");
            }

            string sz = reader.Value?.ToString();
            // For a non-nullable target an empty string goes on to ParseExact, which throws a
            // FormatException.
            if (string.IsNullOrEmpty(sz) && isNullable)
            {
                return null;
            }

            Type t = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;
            if (t == typeof(TimeSpan))
            {
                // ParseExact needs the text to match the format exactly, so "1:02:34" fails under
                // the default format while "01:02:34" parses.
                return TimeSpan.ParseExact(sz, _timeSpanFormat ?? DefaultTimeSpanFormat, _defaultCulture);
            }

            throw new JsonSerializationException($"Unexpected type when converting time. Expected TimeSpan, got {t}.");
        }

        /// <summary>
        /// Reports whether the type is a closed Nullable&lt;T&gt;; a null argument throws
        /// ArgumentNullException.
        /// </summary>
        public static bool IsNullableType(Type t)
        {
            if (t == null)
            {
                throw new ArgumentNullException();
            }

            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TimeSpan) || objectType == typeof(TimeSpan?);
        }
    }
}
