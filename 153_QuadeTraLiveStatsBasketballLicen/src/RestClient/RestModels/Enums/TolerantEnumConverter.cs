using System;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    /// <summary>
    /// Reads and writes a licensing REST enum by its EnumMember value (member names match in any
    /// case); a value the service sends that no member carries reads as Unspecified.
    /// </summary>
    public abstract class TolerantEnumConverter : JsonConverter
    {
        private readonly TolerantStringEnumConverter _converter = new TolerantStringEnumConverter();

        public override bool CanConvert(Type objectType)
        {
            return _converter.CanConvert(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return _converter.ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            _converter.WriteJson(writer, value, serializer);
        }
    }
}
