/*
 * Carries a match's period layout as a serializable record. Each wire name is given twice, so the
 * DataContract serializers and System.Text.Json produce the same keys.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

[DataContract]
public record PeriodsSetupDto
{
    /// <summary>
    /// Like every property here, this is required but nullable: an object initializer must set it,
    /// yet null is accepted as its value.
    /// </summary>
    [DataMember(Name = "periodLength")]
    [JsonPropertyName("periodLength")]
    public required TimeSpan? PeriodLength { get; init; }

    /// <summary>
    /// Regular periods.
    /// </summary>
    [DataMember(Name = "numberOfPeriods")]
    [JsonPropertyName("numberOfPeriods")]
    public required int? NumberOfPeriods { get; init; }

    [DataMember(Name = "extraTimeLength")]
    [JsonPropertyName("extraTimeLength")]
    public required TimeSpan? ExtraTimeLength { get; init; }

    [DataMember(Name = "isExtraTimeEnabled")]
    [JsonPropertyName("isExtraTimeEnabled")]
    public required bool? IsExtraTimeEnabled { get; init; }
}
