using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Represents a match.
/// </summary>
[DataContract]
public sealed record MatchDto
{
    /// <summary>The match ID.</summary>
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required IdDto Id { get; init; }

    /// <summary>The match name.</summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>The match start time in venue.</summary>
    [DataMember(Name = "startTime")]
    [JsonPropertyName("startTime")]
    public required DateTime? StartTime { get; init; }

    /// <summary>The match start time in UTC.</summary>
    [DataMember(Name = "startTimeUtc")]
    [JsonPropertyName("startTimeUtc")]
    public required DateTime? StartTimeUtc { get; init; }

    /// <summary>The match number.</summary>
    [DataMember(Name = "number")]
    [JsonPropertyName("number")]
    public required int? Number { get; init; }

    /// <summary>The game number.</summary>
    [DataMember(Name = "gameNumber")]
    [JsonPropertyName("gameNumber")]
    public required string GameNumber { get; init; }

    /// <summary>Type of the match.</summary>
    [DataMember(Name = "type")]
    [JsonPropertyName("type")]
    public required string Type { get; init; }

    /// <summary>The match phase name.</summary>
    [DataMember(Name = "phaseName")]
    [JsonPropertyName("phaseName")]
    public required string PhaseName { get; init; }

    /// <summary>The match pool number.</summary>
    [DataMember(Name = "poolNumber")]
    [JsonPropertyName("poolNumber")]
    public required int? PoolNumber { get; init; }

    /// <summary>The round number.</summary>
    [DataMember(Name = "roundNumber")]
    [JsonPropertyName("roundNumber")]
    public required string RoundNumber { get; init; }

    /// <summary>The round description.</summary>
    [DataMember(Name = "roundDescription")]
    [JsonPropertyName("roundDescription")]
    public required string RoundDescription { get; init; }

    /// <summary>The Twitter # to associate with the match.</summary>
    [DataMember(Name = "twitterHashTag")]
    [JsonPropertyName("twitterHashTag")]
    public required string TwitterHashTag { get; init; }

    /// <summary>A value indicating whether this match is a conference game.</summary>
    [DataMember(Name = "isConferenceGame")]
    [JsonPropertyName("isConferenceGame")]
    public required bool? IsConferenceGame { get; init; }

    /// <summary>A value indicating whether this match is played at a neutral venue.</summary>
    [DataMember(Name = "isAtNeutralVenue")]
    [JsonPropertyName("isAtNeutralVenue")]
    public required bool? IsAtNeutralVenue { get; init; }
}
