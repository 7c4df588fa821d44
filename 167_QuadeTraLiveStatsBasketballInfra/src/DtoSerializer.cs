/*
 * Converts DTOs to and from JSON with one fixed set of settings. Type names are written where
 * needed, enums are written as strings, and legacy Altavel type names are rebound on read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Basketball.DataTransfer;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    public class DtoSerializer : IDtoSerializer
    {
        /// <summary>
        /// TypeNameHandling.Auto writes a $type entry only where the runtime type differs from the
        /// declared one. On reading, the binder resolves those names against the GameFile and
        /// events assemblies.
        /// </summary>
        private readonly JsonSerializerSettings serializerSettings 
            = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Converters = new List<JsonConverter> { new StringEnumConverter() },
                SerializationBinder = new AltavelNamespaceSerializationBinder(
                    typeof(DataTransfer.GameFile).Assembly,
                    typeof(DataContracts.Events.GameActionEventDto).Assembly)
            };

        /// <summary>
        /// Uses the same settings as Serialize, so JSON this class writes can be read back with the
        /// same type names and enum strings.
        /// </summary>
        public TDto Deserialize<TDto>(string json) where TDto : class
        {
            return JsonConvert.DeserializeObject<TDto>(json, serializerSettings);
        }

        public string Serialize<TDto>(TDto dto) where TDto : class
        {
            return JsonConvert.SerializeObject(dto, serializerSettings);
        }
    }
}
