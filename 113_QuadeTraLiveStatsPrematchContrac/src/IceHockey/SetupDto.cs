namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

using System.Runtime.Serialization;
using Common = QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using System.Text.Json.Serialization;

/// <summary>
/// Ice hockey game rules added to the shared setup. Every rule is a nullable bool or TimeSpan, so
/// null means the rule is not specified rather than false or zero. Overtime length is documented as
/// an ISO 8601 duration, for example five minutes as PT5M, while the property itself holds a
/// TimeSpan. Wire names must stay in step across both attributes on each property.
/// </summary>
[DataContract]
public sealed record SetupDto : Common.SetupDto
{
    /// <summary>
    /// Overtime length in ISO 8601 duration
    /// </summary>
    [DataMember(Name = "overtimeLength")]
    [JsonPropertyName("overtimeLength")]
    public required TimeSpan? OvertimeLength { get; init; }

    /// <summary>
    /// Is goals scored during a power play ended
    /// </summary>
    [DataMember(Name = "goalEndsPowerPlay")]
    [JsonPropertyName("goalEndsPowerPlay")]
    public required bool? GoalEndsPowerPlay { get; init; }

    /// <summary>
    /// Is goalie counted as a player on ice
    /// </summary>
    [DataMember(Name = "isGoalieCountedAsPlayerOnIce")]
    [JsonPropertyName("isGoalieCountedAsPlayerOnIce")]
    public required bool? IsGoalieCountedAsPlayerOnIce { get; init; }

    /// <summary>
    /// Is sudden death overtime goal enabled
    /// </summary>
    [DataMember(Name = "isOvertimeSuddenDeathGoalEnabled")]
    [JsonPropertyName("isOvertimeSuddenDeathGoalEnabled")]
    public required bool? IsOvertimeSuddenDeathGoalEnabled { get; init; }

    /// <summary>
    /// Is shootout enabled
    /// </summary>
    [DataMember(Name = "isShootoutEnabled")]
    [JsonPropertyName("isShootoutEnabled")]
    public required bool? IsShootoutEnabled { get; init; }

    /// <summary>
    /// Are unlimited overtimes enabled
    /// </summary>
    [DataMember(Name = "unlimitedOvertimesEnabled")]
    [JsonPropertyName("unlimitedOvertimesEnabled")]
    public required bool? UnlimitedOvertimesEnabled { get; init; }
}
