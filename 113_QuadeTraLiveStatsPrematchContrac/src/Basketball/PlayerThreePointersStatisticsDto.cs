using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player three pointers statistics described in <see cref="PlayerStatisticsDto"/></summary>
[DataContract]
public sealed record PlayerThreePointersStatisticsDto
{
	/// <summary>The number of three pointers attempted in the game</summary>
	[DataMember(Name = "threePointersAttempted")]
	[JsonPropertyName("threePointersAttempted")]
	public required int? ThreePointersAttempted { get; init; }

	/// <summary>The number of three pointers made in the game</summary>
	[DataMember(Name = "threePointersMade")]
	[JsonPropertyName("threePointersMade")]
	public required int? ThreePointersMade { get; init; }

	/// <summary>The percentage of three-point baskets made in the game</summary>
	[DataMember(Name = "threePointersPercentage")]
	[JsonPropertyName("threePointersPercentage")]
	public required decimal? ThreePointersPercentage { get; init; }
}
