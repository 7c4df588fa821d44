/*
 * Writes any object as camelCase JSON with enums as strings, either as text or as its UTF-8 bytes.
 */
using System.Text.Json;
using System.Text;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public static class HeartbeatJsonSerializer
{
    public static byte[] SerializeToBytes(object value) =>
        Encoding.UTF8.GetBytes(Serialize(value));

    public static string Serialize(object value) =>
        JsonSerializer.Serialize(value, SerializerOptions.Json);
}
