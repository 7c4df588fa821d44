/*
 * Converts DTOs to and from JSON with Newtonsoft.Json, using one shared settings object for both
 * directions so that written JSON reads back the same way.
 */
using System.Collections.Generic;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba
{
    public sealed class FibaDtoSerializer : IDtoSerializer
    {
        /// <summary>
        /// TypeNameHandling.Objects writes a type name on every object and reads it back to choose
        /// the concrete type, with names mapped by the binder built from the GameFile and
        /// GameActionEventDto assemblies. StringEnumConverter writes enums as their names.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects,
            Converters = new List<JsonConverter>(new[] {new StringEnumConverter()}),
            SerializationBinder = new FibaNamespaceSerializationBinder(typeof(GameFile).Assembly,
                typeof(GameActionEventDto).Assembly)
        };

        public TDto Deserialize<TDto>(string json) where TDto : class
        {
            return JsonConvert.DeserializeObject<TDto>(json, _serializerSettings);
        }

        public string Serialize<TDto>(TDto dto) where TDto : class
        {
            return JsonConvert.SerializeObject(dto, _serializerSettings);
        }
    }
}
