using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Represents a league.
/// </summary>
[DataContract]
public record LeagueDto
{
    /// <summary>The league ID.</summary>
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required IdDto Id { get; init; }

    /// <summary>The league name.</summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>The short code for the league.</summary>
    [DataMember(Name = "leagueShortCode")]
    [JsonPropertyName("leagueShortCode")]
    public required string ShortLeagueCode { get; init; }

    /// <summary>The international league name.</summary>
    [DataMember(Name = "internationalName")]
    [JsonPropertyName("internationalName")]
    public required string InternationalName { get; init; }

    /// <summary>The short code for the international league.</summary>
    [DataMember(Name = "internationalLeagueShortCode")]
    [JsonPropertyName("internationalLeagueShortCode")]
    public required string InternationalShortLeagueCode { get; init; }

    /// <summary>The country of the league.</summary>
    [DataMember(Name = "country")]
    [JsonPropertyName("country")]
    public required CountryDto Country { get; init; }

    /// <summary>The geographic region of the league.</summary>
    [DataMember(Name = "geographicRegion")]
    [JsonPropertyName("geographicRegion")]
    public required string GeographicRegion { get; init; }

    /// <summary>The league URLs for logo images including variants.</summary>
    [DataMember(Name = "logo")]
    [JsonPropertyName("logo")]
    public required ImageSetDto Logo { get; init; }
}
