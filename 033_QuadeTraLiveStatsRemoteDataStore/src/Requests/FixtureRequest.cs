using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The base request for all fixture-based operations.
/// </summary>
[DataContract]
public record FixtureRequest : DataStoreRequest
{
    /// <summary>
    /// The unique identifier for the fixture.
    /// </summary>
    [DataMember(Name = "fixtureId")]
    [JsonPropertyName("fixtureId")]
    public string FixtureId { get; set; } = null!;
}
