/*
 * Kinds of game action, each serialized as a camelCase string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;

public enum ActionType
{
    [EnumMember(Value = "coinToss")]
    CoinToss,

    [EnumMember(Value = "lineup")]
    Lineup,

    [EnumMember(Value = "rally")]
    Rally,

    [EnumMember(Value = "substitution")]
    Substitution,

    [EnumMember(Value = "sanction")]
    Sanction,

    [EnumMember(Value = "startGameset")]
    StartGameset,

    [EnumMember(Value = "endGameset")]
    EndGameset,

    /// <summary>
    /// The member is named EndMatch, but its wire value is "endGame".
    /// </summary>
    [EnumMember(Value = "endGame")]
    EndMatch,

    [EnumMember(Value = "timeout")]
    Timeout,

    [EnumMember(Value = "protest")]
    Protest,

    [EnumMember(Value = "medicalAssistance")]
    MedicalAssistance,
    
    [EnumMember(Value = "challenge")]
    Challenge,
    
    [EnumMember(Value = "courtSwitch")]
    CourtSwitch
}
