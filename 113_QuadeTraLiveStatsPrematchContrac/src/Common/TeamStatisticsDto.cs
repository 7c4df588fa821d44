using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// This record is not sealed, so derived records are possible. A derived record never equals a base
/// one, even when all fields match.
/// </summary>
[DataContract]
public record TeamStatisticsDto
{
    /// <summary>
    /// A unique identifier for the competitor.
    /// </summary>
    [DataMember(Name = "teamId"), JsonPropertyName("teamId")]
    public required IdDto TeamId
    {
        get;
        init;
    }

    /// <summary>
    /// Total team wins.
    /// </summary>
    [DataMember(Name = "wins"), JsonPropertyName("wins")]
    public required int? Wins
    {
        get;
        // Wins, draws and losses are each nullable but required. A missing total is written as an
        // explicit null, not as 0.
        init;
    }

    /// <summary>
    /// Total team draws.
    /// </summary>
    [DataMember(Name = "draws"), JsonPropertyName("draws")]
    public required int? Draws
    {
        get;
        init;
    }

    /// <summary>
    /// Total team losses.
    /// </summary>
    [DataMember(Name = "losses"), JsonPropertyName("losses")]
    public required int? Losses
    {
        get;
        init;
    }
}
