using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Information about a match competitor.
/// </summary>
[DataContract]
public sealed record CompetitorDto
{
    /// <summary>
    /// The team.
    /// </summary>
    [DataMember(Name = "team")]
    [JsonPropertyName("team")]
    public required TeamDto Team { get; init; }

    /// <summary>
    /// The roster.
    /// </summary>
    [DataMember(Name = "roster")]
    [JsonPropertyName("roster")]
    public required PlayerDto[] Roster { get; init; } = [];

    /// <summary>
    /// The lineups.
    /// </summary>    
    [DataMember(Name = "lineups")]
    [JsonPropertyName("lineups")]
    public required PlayerDto[] Lineups { get; init; } = [];

    /// <summary>
    /// Staff members.
    /// </summary>
    [DataMember(Name = "staffMembers")]
    [JsonPropertyName("staffMembers")]
    public required StaffMemberDto[] StaffMembers { get; init; } = [];

    /// <summary>
    /// The overall record.
    /// </summary>
    [DataMember(Name = "overallRecord")]
    [JsonPropertyName("overallRecord")]
    public required string OverallRecord { get; init; }
}
