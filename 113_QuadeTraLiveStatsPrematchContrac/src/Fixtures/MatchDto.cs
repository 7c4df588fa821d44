using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

/// <summary>
/// A fixtures match response.
/// </summary>
/// <param name="Id">The match id.</param>
/// <param name="StartDateUtc">The date of the match in UTC.</param>
/// <param name="Locality">The city's identifier or name where the match, venue or stadium is played.</param>
/// <param name="Timezone">The IANA time zone where the match is played.</param>
/// <param name="Competition">The name of the match's competition.</param>
/// <param name="Venue">The name of the match's venue.</param>
/// <param name="HomeCompetitor">The competitor designated as this match's "home" competitor.</param>
/// <param name="Competitors">The competitors in this match.</param>
[DataContract]
public record MatchDto
{
    /// <summary>
    /// Match id.
    /// </summary>
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required long Id { get; init; }
    /// <summary>
    /// The start date in UTC.
    /// </summary>
    [DataMember(Name = "startDateUtc")]
    [JsonPropertyName("startDateUtc")]
    public required DateTime StartDateUtc { get; init; }
    /// <summary>
    /// The locality.
    /// </summary>
    [DataMember(Name = "locality")]
    [JsonPropertyName("locality")]
    public string? Locality { get; init; }
    /// <summary>
    /// The timezone.
    /// </summary>
    [DataMember(Name = "timezone")]
    [JsonPropertyName("timezone")]
    public string? Timezone { get; init; }
    /// <summary>
    /// The competition.
    /// </summary>
    [DataMember(Name = "competition")]
    [JsonPropertyName("competition")]
    public string? Competition { get; init; }
    /// <summary>
    /// The venue.
    /// </summary>
    [DataMember(Name = "venue")]
    [JsonPropertyName("venue")]
    public string? Venue { get; init; }
    /// <summary>
    /// The home competitor.
    /// </summary>
    [DataMember(Name = "homeCompetitor")]
    [JsonPropertyName("homeCompetitor")]
    public CompetitorDto? HomeCompetitor { get; init; }
    /// <summary>
    /// The competitors.
    /// </summary>
    [DataMember(Name = "competitors")]
    [JsonPropertyName("competitors")]
    public CompetitorDto[] Competitors { get; init; } = [];
}
