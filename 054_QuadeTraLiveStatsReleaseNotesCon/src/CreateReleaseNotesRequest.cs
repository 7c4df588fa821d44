/*
 * Immutable request body for creating release notes; every field must be set at initialization,
 * and both the DataContract and System.Text.Json serializers use the same lowercase names.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

[DataContract]
public sealed record CreateReleaseNotesRequest
{

    [DataMember(Name = "title")]
    [JsonPropertyName("title")]
    public required string Title { get; init; }

    [DataMember(Name = "content")]
    [JsonPropertyName("content")]
    public required string Content { get; init; }

    /// <summary>
    /// Version is a free-form string; no format is checked here.
    /// </summary>
    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public required string Version { get; init; }

    /// <summary>
    /// Gets the status.
    /// </summary>
    /// <value>
    /// The publication status.
    /// </value>
    [DataMember(Name = "status")]
    [JsonPropertyName("status")]
    public required ReleaseNotesStatus Status { get; init; }
}
