/*
 * Deserializes enums from strings like the base StringEnumConverter, but does not fail when the
 * base converter throws a JsonSerializationException. It logs a warning with the raw value and the
 * target type instead, then returns a fallback: null for a nullable enum, or the enum's default
 * value otherwise. Other exception types still propagate.
 */
using System;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Core.Serialization
{
    public sealed class TolerantStringEnumConverter : StringEnumConverter
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<TolerantStringEnumConverter>();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException ex)
            {
                bool nullableType = IsNullable(objectType);
                Type realType = nullableType ? Nullable.GetUnderlyingType(objectType) : objectType;

                // Activator.CreateInstance on an enum type gives its zero value, so an unknown
                // "Purple" becomes the member equal to 0, or that number if no member has it.
                object fallbackValue = nullableType ? null : Activator.CreateInstance(realType);

                _logger.Warn(ex, "Could not deserialize value '{0}' to data member of type '{1}'. Fallback to '{2}'.", reader.Value, GetTypeName(realType, nullableType), fallbackValue);
                return fallbackValue;
            }
        }

        /// <summary>
        /// Appends "?" to the full name so the warning shows whether the target was nullable.
        /// </summary>
        private static string GetTypeName(Type type, bool isNullable)
        {
            if (!isNullable)
            {
                return type.FullName;
            }

            return type.FullName + "?";
        }

        private static bool IsNullable(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
