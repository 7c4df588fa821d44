using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

/// <summary>
/// Every member here is optional, and there is no version. Status is nullable, so an absent value
/// stays distinct from Draft, which is the enum's zero default.
/// </summary>
[DataContract]
public sealed record UpdateReleaseNotesRequest
{

    /// <summary>
    /// Gets the title.
    /// </summary>
    /// <value>
    /// The title.
    /// </value>
    [DataMember(Name = "title")]
    [JsonPropertyName("title")]
    public string? Title { get; init; }

    /// <summary>
    /// Gets the content.
    /// </summary>
    /// <value>
    /// The content.
    /// </value>
    [DataMember(Name = "content")]
    [JsonPropertyName("content")]
    public string? Content { get; init; }

    /// <summary>
    /// Gets the status.
    /// </summary>
    /// <value>
    /// The publication status.
    /// </value>
    [DataMember(Name = "status")]
    [JsonPropertyName("status")]
    public ReleaseNotesStatus? Status { get; init; }
}
