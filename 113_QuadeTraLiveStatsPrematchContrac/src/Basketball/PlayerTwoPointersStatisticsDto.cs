using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player two pointers statistics described in <see cref="PlayerStatisticsDto"/></summary>
[DataContract]
public sealed record PlayerTwoPointersStatisticsDto
{
	/// <summary>The number of two pointers attempted in the game</summary>
	[DataMember(Name = "twoPointersAttempted")]
	[JsonPropertyName("twoPointersAttempted")]
	public required int? TwoPointersAttempted { get; init; }

	/// <summary>The number of two pointers made in the game</summary>
	[DataMember(Name = "twoPointersMade")]
	[JsonPropertyName("twoPointersMade")]
	public required int? TwoPointersMade { get; init; }

	/// <summary>The percentage of two-point baskets made in the game</summary>
	[DataMember(Name = "twoPointersPercentage")]
	[JsonPropertyName("twoPointersPercentage")]
	public required decimal? TwoPointersPercentage { get; init; }
}
