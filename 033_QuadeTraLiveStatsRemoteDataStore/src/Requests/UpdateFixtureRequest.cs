using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for updating an existing fixture resource that has metadata in the data store.
/// </summary>
[DataContract]
public sealed record UpdateFixtureRequest : LockedFixtureRequest
{
    /// <summary>
    /// The fixture metadata.
    /// </summary>
    [DataMember(Name = "metadata")]
    [JsonPropertyName("metadata")]
    public string Metadata { get; set; } = null!;
}
