using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

/// <summary>
/// Represents the operation result.
/// </summary>
[DataContract]
public sealed record ReleaseNotesResult
{

    /// <summary>
    /// Initializes a new instance of the <see cref="ReleaseNotesResult" /> class.
    /// </summary>
    public ReleaseNotesResult() => this.Content = string.Empty;

    /// <summary>
    /// Gets a value indicating whether this instance is success.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is success; otherwise, <c>false</c>.
    /// </value>
    [DataMember(Name = "isSuccess")]
    [JsonPropertyName("isSuccess")]
    public bool IsSuccess { get; init; }

    /// <summary>
    /// Gets the content URL.
    /// </summary>
    /// <value>
    /// The content URL.
    /// </value>
    [DataMember(Name = "contentUrl")]
    [JsonPropertyName("contentUrl")]
    public string? ContentUrl { get; init; }

    /// <summary>
    /// Gets the release notes content.
    /// </summary>
    /// <value>
    /// The content.
    /// </value>
    [Obsolete("Use ContentUrl instead. This propery is only used for backwards-compatibility and will be removed.")]
    [DataMember(Name = "content")]
    [JsonPropertyName("content")]
    public string? Content { get; init; }

    /// <summary>
    /// Gets the version.
    /// </summary>
    /// <value>
    /// The version.
    /// </value>
    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public string? Version { get; init; }

    /// <summary>
    /// Gets the publication status.
    /// </summary>
    /// <value>
    /// The publication status.
    /// </value>
    [DataMember(Name = "status")]
    [JsonPropertyName("status")]
    public ReleaseNotesStatus? Status { get; init; }
}
