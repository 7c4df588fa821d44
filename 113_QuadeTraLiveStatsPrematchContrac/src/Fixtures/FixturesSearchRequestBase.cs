/*
 * Base search record holding the sport and application ids that every derived request must set; it
 * is left unsealed so fixture searches can extend it.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

[DataContract]
public record FixturesSearchRequestBase
{
	[DataMember(Name = "sportId")]
	[JsonPropertyName("sportId")]
	public required int SportId { get; init; }

	[DataMember(Name = "applicationId")]
	[JsonPropertyName("applicationId")]
	public required int ApplicationId { get; init; }
}
