using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Match end outcome types.
/// </summary>
[DataContract]
public enum MatchEndOutcome
{
    /// <summary>
    /// Home won by Retirement/Default.
    /// </summary>
    [EnumMember(Value = "WinnerHomeByRetirementOrDefault")]
    WinnerHomeByRetirementOrDefault,

    /// <summary>
    /// Away won by Retirement/Default.
    /// </summary>
    [EnumMember(Value = "WinnerAwayByRetirementOrDefault")]
    WinnerAwayByRetirementOrDefault,

    /// <summary>
    /// No winner due to Retirement/Default.
    /// </summary>
    [EnumMember(Value = "NoWinnerDueToRetirementOrDefault")]
    NoWinnerDueToRetirementOrDefault,

    /// <summary>
    /// Home team won the match.
    /// </summary>
    [EnumMember(Value = "WinnerHome")]
    WinnerHome,

    /// <summary>
    /// Away team won the match.
    /// </summary>
    [EnumMember(Value = "WinnerAway")]
    WinnerAway,

    /// <summary>
    /// Match abandoned
    /// </summary>
    [EnumMember(Value = "Abandoned")]
    Abandoned,

    /// <summary>
    /// Match cancelled
    /// </summary>
    [EnumMember(Value = "Cancelled")]
    Cancelled,

    /// <summary>
    /// Match postponed
    /// </summary>
    [EnumMember(Value = "Postponed")]
    Postponed,
}
