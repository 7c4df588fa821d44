/*
 * Shared Json.NET settings: camel-cased property names, indented output, nulls written out, no
 * type metadata, and enums written as names instead of numbers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
    public static class SerializerDefaults
    {
        /// <summary>
        /// One static instance is shared by all callers, so changing its properties affects every
        /// use.
        /// </summary>
        public static readonly JsonSerializerSettings TypelessSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            TypeNameHandling = TypeNameHandling.None,
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Include,
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter()
            }
        };
    }
}
