using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for attempting to lock a fixture.
/// </summary>
[DataContract]
public sealed record LockRequest : LockedFixtureRequest
{
    /// <summary>
    /// If true, the fixture lock should be forced to the given key. If false,
    /// the lock will only be aquired if there is no existing lock, or if the
    /// lock has expired.
    /// </summary>
    [DataMember(Name = "force")]
    [JsonPropertyName("force")]
    public bool Force { get; set; }
}
