/*
 * Avro and JSON serialization for type T; Avro input may be bytes or a string, optionally
 * Base64-encoded, and implementations are disposable.
 */
namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public interface IPulsarSerializer<T> : IDisposable
{
    ValueTask<T> DeserializeAvroAsync(string data, bool isBase64Encoded = false);
    ValueTask<T> DeserializeAvroAsync(byte[] data);
    ValueTask<byte[]> SerializeAvroAsync(object data);
    string SerializeJson(object data);
}
