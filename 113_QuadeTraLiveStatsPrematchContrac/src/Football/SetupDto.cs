/*
 * Football match setup extending the common setup record with penalty-shootout and golden-goal
 * switches plus sin-bin and warm-up durations. The base type is fully qualified because it has the
 * same name as this record.
 */
#nullable enable annotations
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Football;

[DataContract]
public sealed record SetupDto : QuadeTra.LiveStats.Prematch.Contracts.V1.Common.SetupDto
{
	[DataMember(Name = "usePenaltyShootOuts")]
	[JsonPropertyName("usePenaltyShootOuts")]
	public required bool? UsePenaltyShootOuts { get; init; }

	[DataMember(Name = "goldenGoalsAllowed")]
	[JsonPropertyName("goldenGoalsAllowed")]
	public required bool? GoldenGoalsAllowed { get; init; }

	/// <summary>
	/// TimeSpan values keep null distinct from a zero-length period.
	/// </summary>
	[DataMember(Name = "sinBinTime")]
	[JsonPropertyName("sinBinTime")]
	public required System.TimeSpan? SinBinTime { get; init; }

	[DataMember(Name = "warmUpTime")]
	[JsonPropertyName("warmUpTime")]
	public required System.TimeSpan? WarmUpTime { get; init; }
}
