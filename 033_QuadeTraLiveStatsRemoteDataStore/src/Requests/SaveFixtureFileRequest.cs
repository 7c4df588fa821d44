using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for saving a file to a fixture.
/// </summary>
[DataContract]
public sealed record SaveFixtureFileRequest : FixtureRequest
{
    /// <summary>
    /// The file to save.
    /// </summary>
    [DataMember(Name = "file")]
    [JsonPropertyName("file")]
    public FileDto File { get; set; } = null!;
}
