/*
 * Wraps Newtonsoft's string enum conversion so that an unreadable enum value is logged and
 * replaced, instead of failing the whole deserialization.
 */
using System;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Converters;

public class EnumSerializer : StringEnumConverter
{
    private readonly ILogger _logger = LoggerManager.GetLogger<EnumSerializer>();

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        try
        {
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
        catch (Exception)
        {
            _logger.Warn($"Failed to deserialize enum value: {reader.Value} for enum type: {objectType}.");
            // Fallback: nullable enum types get null, and others get the value Enum.GetValues
            // lists first; for example, unknown "FOO" gives null for MatchStatus? but Scheduled
            // for MatchStatus.
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>) ? null : Enum.GetValues(objectType).GetValue(0);
        }
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType.IsEnum;
    }
}
