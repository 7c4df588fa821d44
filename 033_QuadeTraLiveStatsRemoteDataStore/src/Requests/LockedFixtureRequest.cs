using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The base request for all fixture-based operations that require a lock key.
/// </summary>
[DataContract]
public record LockedFixtureRequest : FixtureRequest
{
    /// <summary>
    /// The unique key for locking the fixture.
    /// </summary>
    [DataMember(Name = "lockKey")]
    [JsonPropertyName("lockKey")]
    public string LockKey { get; set; } = null!;
}
