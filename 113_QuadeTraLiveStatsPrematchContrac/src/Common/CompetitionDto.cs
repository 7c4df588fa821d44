using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Information about a competition.
/// </summary>
[DataContract]
public sealed record CompetitionDto
{
    /// <summary>
    /// Competition's id.
    /// </summary>
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required IdDto Id { get; init; }

    /// <summary>
    /// Competition's name.
    /// </summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>
    /// Competition's international name.
    /// </summary>
    [DataMember(Name = "internationalName")]
    [JsonPropertyName("internationalName")]
    public required string InternationalName { get; init; }

    /// <summary>
    /// Competition's abbreviation.
    /// </summary>
    [DataMember(Name = "abbreviation")]
    [JsonPropertyName("abbreviation")]
    public required string Abbreviation { get; init; }

    /// <summary>
    /// Competition's international abbreviation.
    /// </summary>
    [DataMember(Name = "internationalAbbreviation")]
    [JsonPropertyName("internationalAbbreviation")]
    public required string InternationalAbbreviation { get; init; }

    /// <summary>
    /// Competition's Standard.
    /// </summary>
    [DataMember(Name = "standard")]
    [JsonPropertyName("standard")]
    public required string Standard { get; init; }

    /// <summary>
    /// Competition's Twitter handle.
    /// </summary>
    [DataMember(Name = "twitter")]
    [JsonPropertyName("twitter")]
    public required string Twitter { get; init; }

    /// <summary>
    /// The gender.
    /// </summary>
    [DataMember(Name = "gender")]
    [JsonPropertyName("gender")]
    public required string Gender { get; init; }

    /// <summary>
    /// The year.
    /// </summary>
    [DataMember(Name = "year")]
    [JsonPropertyName("year")]
    public required int? Year { get; init; }

    /// <summary>
    /// The age group.
    /// </summary>
    [DataMember(Name = "ageGroup")]
    [JsonPropertyName("ageGroup")]
    public required string AgeGroup { get; init; }

    /// <summary>
    /// Information about images related with this competition.
    /// </summary>
    [DataMember(Name = "images")]
    [JsonPropertyName("images")]
    public required ImageInfoDto[] Images { get; init; } = [];
}
