using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for updating the data and metadata for an existing fixture resource in the data store.
/// </summary>
[DataContract]
public sealed record SaveFixtureDataRequest : LockedFixtureRequest
{
    /// <summary>
    /// The fixture data.
    /// </summary>
    [DataMember(Name = "data")]
    [JsonPropertyName("data")]
    public string Data { get; set; } = null!;
}
