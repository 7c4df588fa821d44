/*
 * A write-only Json.NET converter that emits a ShirtNumber as its text value, or as JSON null;
 * CanRead turns reading off.
 */
using Newtonsoft.Json;
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public class ShirtNumberConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // The cast requires every non-null value passed in to be a ShirtNumber.
        var shirtNumber = (ShirtNumber)value;
        writer.WriteValue(shirtNumber.Value);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override bool CanRead => false;

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }
}
