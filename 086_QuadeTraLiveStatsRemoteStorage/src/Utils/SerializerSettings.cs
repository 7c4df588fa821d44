/*
 * Shared Json.NET settings for remote storage payloads: enums are written as names, and type names
 * are emitted when the runtime type differs from the declared one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.RemoteStorage.Utils
{
    public static class SerializerSettings
    {
        public static readonly JsonSerializerSettings RemoteStorageSerializerSettings = new()
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };
    }
}
