/*
 * Describes one fixture as a serializable record: a nested Id, a stream key, start times,
 * competition and venue names, home and away team names and codes in local and international
 * forms, and a list of images. Each property has matching DataMember and JsonPropertyName names,
 * so DataContractSerializer and System.Text.Json read and write the same field names. Every
 * property is required, so object initializers must set all of them, the nullable ones included.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record FixtureMetadata
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required Id Id { get; init; }

    [DataMember(Name = "streamKey")]
    [JsonPropertyName("streamKey")]
    public required string StreamKey { get; init; }

    /// <summary>
    /// Number, StartTime and StartTimeUtc are nullable yet required: each must be assigned, but
    /// null is an accepted value.
    /// </summary>
    [DataMember(Name = "number")]
    [JsonPropertyName("number")]
    public required int? Number { get; init; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [DataMember(Name = "startTime")]
    [JsonPropertyName("startTime")]
    public required DateTime? StartTime { get; init; }

    /// <summary>
    /// Nothing here derives StartTimeUtc from StartTime or checks the DateTime.Kind of either
    /// value, so callers must keep the two consistent.
    /// </summary>
    [DataMember(Name = "startTimeUtc")]
    [JsonPropertyName("startTimeUtc")]
    public required DateTime? StartTimeUtc { get; init; }

    [DataMember(Name = "competitionName")]
    [JsonPropertyName("competitionName")]
    public required string CompetitionName { get; init; }

    [DataMember(Name = "competitionNameInternational")]
    [JsonPropertyName("competitionNameInternational")]
    public required string CompetitionNameInternational { get; init; }

    [DataMember(Name = "venueName")]
    [JsonPropertyName("venueName")]
    public required string VenueName { get; init; }

    [DataMember(Name = "homeTeamName")]
    [JsonPropertyName("homeTeamName")]
    public required string HomeTeamName { get; init; }

    [DataMember(Name = "homeTeamNameInternational")]
    [JsonPropertyName("homeTeamNameInternational")]
    public required string HomeTeamNameInternational { get; init; }

    [DataMember(Name = "homeTeamCode")]
    [JsonPropertyName("homeTeamCode")]
    public required string HomeTeamCode { get; init; }

    [DataMember(Name = "homeTeamCodeInternational")]
    [JsonPropertyName("homeTeamCodeInternational")]
    public required string HomeTeamCodeInternational { get; init; }

    [DataMember(Name = "awayTeamName")]
    [JsonPropertyName("awayTeamName")]
    public required string AwayTeamName { get; init; }

    [DataMember(Name = "awayTeamNameInternational")]
    [JsonPropertyName("awayTeamNameInternational")]
    public required string AwayTeamNameInternational { get; init; }

    [DataMember(Name = "awayTeamCode")]
    [JsonPropertyName("awayTeamCode")]
    public required string AwayTeamCode { get; init; }

    [DataMember(Name = "awayTeamCodeInternational")]
    [JsonPropertyName("awayTeamCodeInternational")]
    public required string AwayTeamCodeInternational { get; init; }

    /// <summary>
    /// Record equality compares this array by reference, so two fixtures with identical images are
    /// unequal unless they share the same array instance.
    /// </summary>
    [DataMember(Name = "images")]
    [JsonPropertyName("images")]
    public required Image[] Images { get; init; } = [];
}
