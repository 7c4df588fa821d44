/*
 * Turns JSON response text into typed objects with Newtonsoft.Json, converting parsed date-time
 * values to UTC.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client;

using Newtonsoft.Json;

public sealed class ContractSerializer
{
    private readonly JsonSerializerSettings _serializerSettings = new()
    {
        DateTimeZoneHandling = DateTimeZoneHandling.Utc
    };

    public T? DeserializeResponse<T>(string payload)
        where T : class
    {
        // A payload holding the JSON literal null yields null, so callers must check the result.
        return JsonConvert.DeserializeObject<T>(payload, this._serializerSettings);
    }
}
