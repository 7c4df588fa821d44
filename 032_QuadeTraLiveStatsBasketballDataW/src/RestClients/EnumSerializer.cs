/*
 * Reads enum values as names, as StringEnumConverter does, but an unreadable value does not throw.
 * A warning is logged, and the converter returns null for a nullable enum or the first declared
 * value otherwise.
 */
using System;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients
{
    public class EnumSerializer : StringEnumConverter
    {
        /// <summary>
        /// One logger per converter instance, used only for parse failures.
        /// </summary>
        private readonly ILogger _logger = LoggerManager.GetLogger<EnumSerializer>();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                // StringEnumConverter parses the name or number and throws on an unknown name.
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (Exception)
            {
                // Any exception is caught here, so a bad value never stops the rest of the fixture
                // from deserializing.
                _logger.Warn($"Failed to deserialize enum value: {reader.Value} for enum type: {objectType}.");
                // Nullable<T> is detected through the generic type definition.
                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // nullable type - return null
                    return null;
                }
            }

            // Non-nullable fallback: for an enum whose lowest value is Unknown, the result is
            // Unknown.
            return Enum.GetValues(objectType).GetValue(0);
        }

        public override bool CanConvert(Type objectType)
        {
            // Only plain enum types match here. A nullable enum uses this converter only when the
            // property names it in an attribute.
            return objectType.IsEnum;
        }
    }
}
