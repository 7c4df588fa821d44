/*
 * Reads enums from JSON strings as StringEnumConverter does, but when reading fails it returns a
 * configured fallback for a plain enum, null for a nullable enum, and rethrows for other generic
 * types.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Converters;

public class UnknownStringTolerantEnumConverter : StringEnumConverter
{
    private readonly object _fallbackValue;

    /// <summary>
    /// This constructor makes the fallback null.
    /// </summary>
    public UnknownStringTolerantEnumConverter() : this(null)
    {
    }

    public UnknownStringTolerantEnumConverter(object fallbackValue)
    {
        _fallbackValue = fallbackValue;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        try
        {
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
        catch
        {
            if (!objectType.IsGenericType)
            {
                return _fallbackValue;
            }

            if (objectType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                return null;
            }

            throw;
        }
    }
}
