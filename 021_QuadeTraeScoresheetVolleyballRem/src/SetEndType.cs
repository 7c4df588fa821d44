using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Set end type.
/// </summary>
[DataContract]
public enum SetEndType
{
    /// <summary>
    /// Winner set is home.
    /// </summary>
    [EnumMember(Value = "WinnerHome")]
    WinnerHome,

    /// <summary>
    /// Winner set is home by retirement/default.
    /// </summary>
    [EnumMember(Value = "WinnerHomeByRetirementOrDefault")]
    WinnerHomeByRetirementOrDefault,

    /// <summary>
    /// Winner set is away.
    /// </summary>
    [EnumMember(Value = "WinnerAway")]
    WinnerAway,

    /// <summary>
    /// Winner set is away by retirement/default.
    /// </summary>
    [EnumMember(Value = "WinnerAwayByRetirementOrDefault")]
    WinnerAwayByRetirementOrDefault,

    /// <summary>
    /// No winner.
    /// </summary>
    [EnumMember(Value = "Draw")]
    Draw
}
