using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for deleting a fixture file.
/// </summary>
[DataContract]
public sealed record DeleteFixtureFileRequest : FixtureRequest
{
    /// <summary>
    /// The unique identifier for the fixture file.
    /// </summary>
    [DataMember(Name = "fileId")]
    [JsonPropertyName("fileId")]
    public string FileId { get; set; } = null!;
}
