using System;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    /// <summary>
    ///     JsonConverter for compatibility when deserializing data from JSON.
    /// </summary>
    /// <remarks>
    ///     @see https://github.com/dotnet/runtime/issues/82236#issuecomment-1506802087
    /// </remarks>
    public class Int32ToInt64ArrayConverter : JsonConverter
    {
        /// <summary>
        /// Only long arrays are handled; every other type falls through to the normal serializer.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(long[]);
        }

        /// <summary>
        /// A JSON null yields a null array; any other token is read by a fresh default serializer,
        /// so settings on the calling serializer do not apply here.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null as long[];
            }

            return JsonSerializer.CreateDefault().Deserialize<long[]>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Shouldn't be called thanks to CanWrite == false below.
            throw new NotImplementedException("Unnecessary because CanWrite is false.");
        }

        /// <summary>
        /// Read-only converter: writing uses the default path, so WriteJson is never reached.
        /// </summary>
        public override bool CanWrite => false;
    }
}
