/*
 * Lists every kind of recorded game action, from coin toss to injury, with explicit numbers 0 to
 * 15 and a camelCase EnumMember string each. Because the numbers are pinned, new kinds must take
 * new numbers rather than reuse or reorder existing ones.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

[DataContract]
public enum ActionType
{
    [EnumMember(Value = "coinToss")]
    CoinToss = 0,
    [EnumMember(Value = "lineup")]
    Lineup = 1, 
    [EnumMember(Value = "rally")]
    Rally = 2, 
    [EnumMember(Value = "substitution")]
    Substitution = 3,
    [EnumMember(Value = "sanction")]
    Sanction = 4,
    [EnumMember(Value = "startGameset")]
    StartGameset = 5,
    [EnumMember(Value = "endGameset")]
    EndGameset = 6,
    [EnumMember(Value = "endMatch")]
    EndMatch = 7,
    [EnumMember(Value = "timeout")]
    Timeout = 8,
    [EnumMember(Value = "protest")]
    Protest = 9,
    [EnumMember(Value = "medicalAssistance")]
    MedicalAssistance = 10,
    [EnumMember(Value = "challenge")]
    Challenge = 11,
    [EnumMember(Value = "serve")]
    Serve = 12,
    /// <summary>
    /// Point is a separate member from Rally, with its own number and string.
    /// </summary>
    [EnumMember(Value = "point")]
    Point = 13,
    [EnumMember(Value = "courtSwitch")]
    CourtSwitch = 14,
    [EnumMember(Value = "injury")]
    Injury = 15
}
