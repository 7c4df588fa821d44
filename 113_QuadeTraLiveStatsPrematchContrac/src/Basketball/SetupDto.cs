using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>The Basketball setup.</summary>
[DataContract]
public sealed record SetupDto : Common.SetupDto
{
    /// <summary>Gets the time allowed to take a field goal attempt.</summary>
    [DataMember(Name = "shotClock")]
    [JsonPropertyName("shotClock")]
    public required TimeSpan? ShotClock { get; init; }

    /// <summary>Gets the maximum number of personal fouls allowed before a player is disqualified.</summary>
    [DataMember(Name = "foulsPersonal")]
    [JsonPropertyName("foulsPersonal")]
    public required int? FoulsPersonal { get; init; }

    /// <summary>Gets the maximum number of technical fouls allowed before a player is disqualified.</summary>
    [DataMember(Name = "foulsTechnical")]
    [JsonPropertyName("foulsTechnical")]
    public required int? FoulsTechnical { get; init; }

    /// <summary>Gets the number of team fouls a team must reach before each free throw attempt after a foul.</summary>
    [DataMember(Name = "foulsBeforeBonus")]
    [JsonPropertyName("foulsBeforeBonus")]
    public required int? FoulsBeforeBonus { get; init; }
}
