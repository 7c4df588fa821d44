/*
 * Football player statistics layered on the common statistics record, adding goals, wins, draws
 * and losses, plus separate win, draw and loss counts as goalkeeper. The annotation-only nullable
 * context marks types without raising warnings.
 */
#nullable enable annotations
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Football;

[DataContract]
public sealed record PlayerStatisticsDto : QuadeTra.LiveStats.Prematch.Contracts.V1.Common.PlayerStatisticsDto
{
	/// <summary>
	/// Each count is required yet nullable: an initializer must assign it, but null is still a
	/// valid value.
	/// </summary>
	[DataMember(Name = "goals")]
	[JsonPropertyName("goals")]
	public required int? Goals { get; init; }

	[DataMember(Name = "wins")]
	[JsonPropertyName("wins")]
	public required int? Wins { get; init; }

	[DataMember(Name = "draws")]
	[JsonPropertyName("draws")]
	public required int? Draws { get; init; }

	[DataMember(Name = "losses")]
	[JsonPropertyName("losses")]
	public required int? Losses { get; init; }

	[DataMember(Name = "drawsAsGoalkeeper")]
	[JsonPropertyName("drawsAsGoalkeeper")]
	public required int? DrawsAsGoalkeeper { get; init; }

	[DataMember(Name = "lossesAsGoalkeeper")]
	[JsonPropertyName("lossesAsGoalkeeper")]
	public required int? LossesAsGoalkeeper { get; init; }

	[DataMember(Name = "winsAsGoalkeeper")]
	[JsonPropertyName("winsAsGoalkeeper")]
	public required int? WinsAsGoalkeeper { get; init; }
}
