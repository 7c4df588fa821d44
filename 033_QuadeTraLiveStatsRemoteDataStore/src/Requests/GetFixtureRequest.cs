using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for retieving a fixture from the data store.
/// </summary>
[DataContract]
public sealed record GetFixtureRequest : FixtureRequest
{
    /// <summary>
    /// The unique key for locking the fixture.
    /// </summary>
    [DataMember(Name = "lockKey")]
    [JsonPropertyName("lockKey")]
    public string LockKey { get; set; } = null!;
}
