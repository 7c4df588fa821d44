/*
 * Wraps the Confluent schema-registry Avro serializer and deserializer, plus plain Apache Avro
 * readers and writers, for one message type and one message part, either key or value. The async
 * methods go through a registry client built from the settings URL and a bearer header provider,
 * with the registry subject taken from the normalized consumer or producer topic. The sync methods
 * skip the registry and use a schema passed in by the caller. Each instance owns its registry
 * client and releases it in Dispose.
 */
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json;
using Avro;
using Avro.IO;
using Avro.Specific;
using Confluent.Kafka;
using Confluent.SchemaRegistry;
using QuadeTra.LiveStats.DataPlatform.Settings;
using Microsoft.Extensions.Options;
using SerializationContext = Confluent.Kafka.SerializationContext;
using Schema = Avro.Schema;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public sealed class PulsarSerializer<T> : IPulsarSerializer<T>
    where T : class
{
    private readonly IOptions<PulsarSettings> _options;
    private readonly MessageComponentType _messageComponentType;
    private readonly Confluent.SchemaRegistry.Serdes.AvroDeserializer<T> _avroDeserializer;
    private readonly Confluent.SchemaRegistry.Serdes.AvroSerializer<T> _avroSerializer;
    private readonly CachedSchemaRegistryClient _schemaRegistry;

    public PulsarSerializer(
        IOptions<PulsarSettings> options,
        MessageComponentType messageComponentType,
        IAuthenticationBearerHeaderValueProvider headerProvider)
    {
        _options = options;
        _messageComponentType = messageComponentType;
        
        var registryConfig = new SchemaRegistryConfig
        {
            Url = options.Value.SchemaRegistryUrl,
            BearerAuthCredentialsSource = BearerAuthCredentialsSource.Custom
        };
        // Both the serializer and the deserializer below share this client and its schema cache.
        _schemaRegistry = new CachedSchemaRegistryClient(registryConfig, headerProvider);
        _avroDeserializer = new Confluent.SchemaRegistry.Serdes.AvroDeserializer<T>(_schemaRegistry);
        _avroSerializer = new Confluent.SchemaRegistry.Serdes.AvroSerializer<T>(_schemaRegistry);
    }

    public async ValueTask<T?> DeserializeAvroAsync(string data, bool isBase64Encoded = false)
    {
        // With the flag off, the string is not decoded but turned into its UTF-8 bytes.
        var bytes = isBase64Encoded ? Convert.FromBase64String(data) : Encoding.UTF8.GetBytes(data);
        
        return await DeserializeAvroAsync(bytes);
    }

    public async ValueTask<T?> DeserializeAvroAsync(byte[] data)
    {
        // Deserialization uses the consumer topic and serialization the producer topic, each
        // normalized to match the registry subject naming.
        var normalizeTopicName = GetNormalizeTopicName(_options.Value.ConsumerTopic);
        var avroContext = new SerializationContext(_messageComponentType, normalizeTopicName);
        
        return await _avroDeserializer.DeserializeAsync(data, isNull: false, avroContext);
    }

    public async ValueTask<byte[]> SerializeAvroAsync(object data)
    {
        var normalizeTopicName = GetNormalizeTopicName(_options.Value.ProducerTopic);
        var avroContext = new SerializationContext(_messageComponentType, normalizeTopicName);
        
        // A value of another type is rejected with SerializationException before any registry
        // call.
        if (data is not T message)
        {
            throw new SerializationException("Data is not serializer type.");
        }
        
        return await _avroSerializer.SerializeAsync(message, avroContext);
    }

    public T? DeserializeAvro(string data, Schema schema)
    {
        var buffer = Convert.FromBase64String(data);
        
        return DeserializeAvro(buffer, schema);
    }

    public T? DeserializeAvro(byte[] data, Schema schema)
    {
        // The first five bytes, the wire-format magic byte and four-byte schema id, are dropped
        // unread, and the given schema serves as both writer and reader schema.
        using var ms = new MemoryStream(data.Skip(5).ToArray());
        using var reader = new BinaryReader(ms);
        var decoder = new BinaryDecoder(ms);
        var avroReader = new SpecificReader<T>(schema, schema);
        T? avroMessage = default;
        
        avroMessage = avroReader.Read(avroMessage, decoder);
        
        return avroMessage;
    }

    public byte[] SerializeAvro(object data, Schema schema)
    {
        using var memoryStream = new MemoryStream();
        // The output is only the Avro body, without the five-byte header that DeserializeAvro
        // skips.
        var encoder = new BinaryEncoder(memoryStream);
        var writer = new SpecificWriter<T>(schema);
        if (data is not T message)
        {
            throw new SerializationException("Data is not serializer type.");
        }
        
        writer.Write(message, encoder);
        encoder.Flush();
       
        return memoryStream.ToArray();
    }

    public string SerializeJson(object data)
    {
        return JsonSerializer.Serialize(data, SerializerOptions.Json);
    }

    public void Dispose()
    {
        // Releases the registry client that this instance created in its constructor.
        _schemaRegistry.Dispose();
    }

    private string GetNormalizeTopicName(string topic)
    {
        return SchemaNameNormalizer.NormalizeTopicName(topic, _options.Value.SchemaNameNormalizationForm);
    }
}
