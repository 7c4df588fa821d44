/*
 * Reads a consumption zone key, Base64-decoding it to UTF-8 text when flagged, as JSON with
 * case-insensitive camelCase options; a null, empty or whitespace key yields null.
 */
using System.Text.Json;
using System.Text;
using QuadeTra.LiveStats.DataPlatform.Contracts;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public static class ConsumptionZoneKeyJsonSerializer
{
    public static ConsumptionZoneKey? Deserialize(string? key, bool isBase64Encoded)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        var data = isBase64Encoded
            ? Encoding.UTF8.GetString(Convert.FromBase64String(key))
            : key;
        
        return JsonSerializer.Deserialize<ConsumptionZoneKey>(data, SerializerOptions.JsonConsumption);
    }
}
