using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Utils
{
    [ExcludeFromCodeCoverage]
    public static class SerializerSettings
    {
        /// <summary>
        /// Remote storage serializes object with $type field that identifies exact type of the object. Default for .NET is not to serialize this type and deserialize to only JObject for all classes that are derived from a base class.
        /// To avoid duplicate data storage and much complex logic in a way of preserving $type between local and remote storage just copy serializer settings from remote storage project (need's to be updated if will be changed)
        /// </summary>
        public static readonly JsonSerializerSettings RemoteStorageSerializerSettings = new JsonSerializerSettings
        {
            // RemoteStorageSerializerSettings cannot be set in proxy code, because it needs to match the Server.
            // WARNING: Changing these serializer settings may cause difficulties in deserializing historical data (stored in the cloud).
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ProgramTypesSerializationBinder(),
            // Serialize and deserialize enums as their string representations
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter()
            }
        };
    }
}
