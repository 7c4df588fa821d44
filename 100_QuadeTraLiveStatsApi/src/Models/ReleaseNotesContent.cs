/*
 * Title and content of one release note. The lowercase names are used for both JSON and
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Api.Models;

[DataContract]
public sealed record ReleaseNotesContent
{
    [DataMember(Name = "title")]
    [JsonPropertyName("title")]
    public required string Title { get; init; }

    [DataMember(Name = "content")]
    [JsonPropertyName("content")]
    public required string Content { get; init; }
}
