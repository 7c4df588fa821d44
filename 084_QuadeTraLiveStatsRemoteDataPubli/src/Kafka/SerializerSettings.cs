/*
 * Shared Newtonsoft settings for Kafka. Enums are written as names, and a $type name is added
 * wherever the runtime type differs from the declared one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Kafka;

public static class SerializerSettings
{
    public static readonly JsonSerializerSettings KafkaSerializerSettings =
        new()
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter()
            }
        };
}
