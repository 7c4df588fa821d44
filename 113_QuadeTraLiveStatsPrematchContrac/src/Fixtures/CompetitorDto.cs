/*
 * Serializable competitor record whose id, name and type must all be set at creation, with
 * identical camel-case wire names under both DataContract and System.Text.Json serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

[DataContract]
public sealed record CompetitorDto
{
	[DataMember(Name = "id")]
	[JsonPropertyName("id")]
	public required long Id { get; init; }

	[DataMember(Name = "name")]
	[JsonPropertyName("name")]
	public required string Name { get; init; }

	[DataMember(Name = "competitorType")]
	[JsonPropertyName("competitorType")]
	public required string CompetitorType { get; init; }
}
