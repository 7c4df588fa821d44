/*
 * Holds the ice hockey prematch penalty setup: how long each penalty kind lasts and which penalty
 * subtypes are active. Each property carries one key string shared by the data-contract serializer
 * and System.Text.Json, so both formats use identical keys.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record PenaltySetupDto
{
    /// <summary>
    /// Required yet nullable: every object initializer must assign it, but null is allowed, which
    /// differs from a zero duration.
    /// </summary>
    [DataMember(Name = "minorPenaltyDuration")]
    [JsonPropertyName("minorPenaltyDuration")]
    public required TimeSpan? MinorPenaltyDuration { get; init; }
    
    [DataMember(Name = "majorPenaltyDuration")]
    [JsonPropertyName("majorPenaltyDuration")]
    public required TimeSpan? MajorPenaltyDuration { get; init; }
    
    [DataMember(Name = "misconductPenaltyDuration")]
    [JsonPropertyName("misconductPenaltyDuration")]
    public required TimeSpan? MisconductPenaltyDuration { get; init; }
    
    [DataMember(Name = "gameMisconductPenaltyDuration")]
    [JsonPropertyName("gameMisconductPenaltyDuration")]
    public required TimeSpan? GameMisconductPenaltyDuration { get; init; }
    
    [DataMember(Name = "matchPenaltyDuration")]
    [JsonPropertyName("matchPenaltyDuration")]
    public required TimeSpan? MatchPenaltyDuration { get; init; }
    
    [DataMember(Name = "disqualificationPenaltyDuration")]
    [JsonPropertyName("disqualificationPenaltyDuration")]
    public required TimeSpan? DisqualificationPenaltyDuration { get; init; }
    
    /// <summary>
    /// The key string differs from the property name, and the attribute strings alone decide the
    /// payload key.
    /// </summary>
    [DataMember(Name = "activePenaltiesSubtypes")]
    [JsonPropertyName("activePenaltiesSubtypes")]
    public required string[] ActivePenaltySubTypes { get; init; } = [];
}
