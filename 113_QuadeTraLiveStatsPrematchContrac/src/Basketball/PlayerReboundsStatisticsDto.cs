using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player rebounds statistics described in <see cref="PlayerStatisticsDto"/></summary>
[DataContract]
public sealed record PlayerReboundsStatisticsDto
{
	/// <summary>The number of rebounds in the game</summary>
	[DataMember(Name = "reboundsTotal")]
	[JsonPropertyName("reboundsTotal")]
	public required int? ReboundsTotal { get; init; }

	/// <summary>The number of offensive rebounds in the game</summary>
	[DataMember(Name = "reboundsOffensive")]
	[JsonPropertyName("reboundsOffensive")]
	public required int? ReboundsOffensive { get; init; }

	/// <summary>The number of defensive rebounds in the game</summary>
	[DataMember(Name = "reboundsDefensive")]
	[JsonPropertyName("reboundsDefensive")]
	public required int? ReboundsDefensive { get; init; }
}
