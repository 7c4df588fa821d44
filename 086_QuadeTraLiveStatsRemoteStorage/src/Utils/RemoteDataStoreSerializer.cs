namespace QuadeTra.LiveStats.RemoteStorage.Utils
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;

    public static class RemoteDataStoreSerializer
    {
        public static readonly JsonSerializerSettings RemoteStorageSerializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ProgramTypesBinder(),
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
              if (string.IsNullOrEmpty(value))
              {
                  return null;
              }
            
              return JsonConvert.DeserializeObject<T>(value, RemoteStorageSerializerSettings);
        }

        /// <summary>
        /// Binds only the program's own types (QuadeTra namespaces), arrays of them and the System
        /// collections and values they are written with; a payload naming any other type is refused.
        /// </summary>
        private sealed class ProgramTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (!IsProgramType(type))
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed.");
                }

                return type;
            }

            private static bool IsProgramType(Type type)
            {
                if (type.IsArray)
                {
                    return IsProgramType(type.GetElementType());
                }

                if (type.IsGenericType && !type.GetGenericArguments().All(IsProgramType))
                {
                    return false;
                }

                return type.Namespace is "System.Collections.Generic" or "System.Collections.ObjectModel"
                    || type == typeof(string) || type == typeof(object) || (type.IsValueType && type.Namespace == "System")
                    || type.Namespace?.StartsWith("QuadeTra", StringComparison.Ordinal) == true;
            }
        }
    }
}
