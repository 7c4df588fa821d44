/*
 * Converts DTOs to and from JSON with Json.NET through one settings object built per instance and
 * shared by both directions. Enums travel as their names, and type names are written on every
 * object or only where the runtime type differs from the declared one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataContracts
{
    public class DtoSerializer
    {
        private readonly JsonSerializerSettings serializerSettings;

        private DtoSerializer(bool forceIncludeTypeInfo)
        {
            serializerSettings = new JsonSerializerSettings()
            {
                TypeNameHandling =
                    forceIncludeTypeInfo
                        ? TypeNameHandling.All
                        : TypeNameHandling.Auto,
                Converters = new List<JsonConverter>(new JsonConverter[] { new StringEnumConverter() })
            };
        }

        public static DtoSerializer New()
        {
            return New(false);
        }

        public static DtoSerializer New(bool forceIncludeTypeInfo)
        {
            return new DtoSerializer(forceIncludeTypeInfo);
        }

        public TDto Deserialize<TDto>(string json)
            where TDto : class
        {
            // Reads back the type names and enum names that Serialize writes, because both share
            // these settings.
            return JsonConvert.DeserializeObject<TDto>(json, serializerSettings);
        }

        public string Serialize<TDto>(TDto dto)
            where TDto : class
        {
            return JsonConvert.SerializeObject(dto, serializerSettings);
        }
    }
}
