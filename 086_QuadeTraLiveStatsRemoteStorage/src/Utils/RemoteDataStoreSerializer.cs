/*
 * Converts values to and from JSON for remote storage, with both directions sharing one settings
 * object so that what is written reads back the same way.
 */
namespace QuadeTra.LiveStats.RemoteStorage.Utils
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Newtonsoft.Json.Converters;

    public static class RemoteDataStoreSerializer
    {
        /// <summary>
        /// Auto adds a $type property only where the runtime type differs from the declared type,
        /// and enums are written as names, not numbers.
        /// </summary>
        public static readonly JsonSerializerSettings RemoteStorageSerializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ProgramTypesSerializationBinder(),
            Converters = new List<JsonConverter>(new[]
                { 
                    new StringEnumConverter(),
                })
        };

        public static string Serialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value, RemoteStorageSerializerSettings);
        }

        public static T Deserialize<T>(string value) where T : class
        {
              // Null or empty text returns null instead of failing to parse, which is why T must
              // be a class.
              if (string.IsNullOrEmpty(value))
              {
                  return null;
              }
            
              return JsonConvert.DeserializeObject<T>(value, RemoteStorageSerializerSettings);
        }
    }
}
