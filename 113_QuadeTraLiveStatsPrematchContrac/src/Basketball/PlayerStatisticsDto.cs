using System.Runtime.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Basketball specific player statistics</summary>
[DataContract]
public sealed record PlayerStatisticsDto : Common.PlayerStatisticsDto
{
	/// <summary>The number of assists in the game</summary>
	[DataMember(Name = "assists")]
	[JsonPropertyName("assists")]
	public required int? Assists { get; init; }

	/// <summary>The number of steals in the game</summary>
	[DataMember(Name = "steals")]
	[JsonPropertyName("steals")]
	public required int? Steals { get; init; }

	/// <summary>The number of turnovers in the game</summary>
	[DataMember(Name = "turnovers")]
	[JsonPropertyName("turnovers")]
	public required int? Turnovers { get; init; }

	/// <summary>The number of points scored by a player in the game</summary>
	[DataMember(Name = "points")]
	[JsonPropertyName("points")]
	public required int? Points { get; init; }

	/// <summary>
	/// Efficiency reflects the relationship between offensive productivity and resource use.
	/// The higher the value, the more productive use of resources.
	/// </summary>
	[DataMember(Name = "efficiency")]
	[JsonPropertyName("efficiency")]
	public required decimal? Efficiency { get; init; }


	/// <summary>
	/// The indicator measures the point differential during the period when a particular player was on court.
	/// It is calculated by subtracting the points allowed from the points scored while the player was playing.
	/// </summary>
	[DataMember(Name = "plusMinusPoints")]
	[JsonPropertyName("plusMinusPoints")]
	public required int? PlusMinusPoints { get; init; }

	/// <summary>Player blocks statistics</summary>
	[DataMember(Name = "blocksStatistics")]
	[JsonPropertyName("blocksStatistics")]
	public required PlayerBlocksStatisticsDto BlocksStatistics { get; init; }

	/// <summary>Player field goals statistics</summary>
	[DataMember(Name = "fieldGoalsStatistics")]
	[JsonPropertyName("fieldGoalsStatistics")]
	public required PlayerFieldGoalsStatisticsDto FieldGoalsStatistics { get; init; }

	/// <summary>Player fouls statistics</summary>
	[DataMember(Name = "foulsStatistics")]
	[JsonPropertyName("foulsStatistics")]
	public required PlayerFoulsStatisticsDto FoulsStatistics { get; init; }

	/// <summary>Player free throws statistics</summary>
	[DataMember(Name = "freeThrowsStatistic")]
	[JsonPropertyName("freeThrowsStatistic")]
	public required PlayerFreeThrowsStatisticsDto FreeThrowsStatistics { get; init; }

	/// <summary>Player rebounds statistics</summary>
	[DataMember(Name = "reboundsStatistics")]
	[JsonPropertyName("reboundsStatistics")]
	public required PlayerReboundsStatisticsDto ReboundsStatistics { get; init; }

	/// <summary>Player two pointers statistics</summary>
	[DataMember(Name = "twoPointersStatistics")]
	[JsonPropertyName("twoPointersStatistics")]
	public required PlayerTwoPointersStatisticsDto TwoPointersStatistics { get; init; }

	/// <summary>Player three pointers statistics</summary>
	[DataMember(Name = "threePointersStatistics")]
	[JsonPropertyName("threePointersStatistics")]
	public required PlayerThreePointersStatisticsDto ThreePointersStatistics { get; init; }
}
