using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Represents a nationality.
/// </summary>
[DataContract]
public sealed record NationalityDto
{
    /// <summary>The name of the nationality.</summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>The code of the nationality.</summary>
    [DataMember(Name = "code")]
    [JsonPropertyName("code")]
    public required string Code { get; init; }

    /// <summary>The code of the nationality according to the International Olympic Committee specification.</summary>
    [DataMember(Name = "internationalOlympicCommitteeCode")]
    [JsonPropertyName("internationalOlympicCommitteeCode")]
    public required string InternationalOlympicCommitteeCode { get; init; }
}
