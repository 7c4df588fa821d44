/*
 * Match record extended with a required stream key, serialized as streamKey alongside the
 * inherited match fields.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

[DataContract]
public sealed record GrantedMatchDto : MatchDto
{
	[DataMember(Name = "streamKey")]
	[JsonPropertyName("streamKey")]
	public required string StreamKey { get; init; }
}
