/*
 * Who signs the scoresheet, serialized as strings: table officials, umpires and crew chief, each
 * team's coach and protest, and the game result.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum SignatureTypeDto
{
    [EnumMember(Value = "scorer")] Scorer,
    [EnumMember(Value = "assistantScorer")] AssistantScorer,
    [EnumMember(Value = "timer")] Timer,
    [EnumMember(Value = "shotClockOperator")] ShotClockOperator,
    [EnumMember(Value = "umpire1")] Umpire1,
    [EnumMember(Value = "umpire2")] Umpire2,
    [EnumMember(Value = "crewChief")] CrewChief,
    /// <summary>
    /// Team-specific signatures are separate members for each side, using the same team1 and team2
    /// wording as the strings of TeamIdDto.
    /// </summary>
    [EnumMember(Value = "team1Protest")] Team1Protest,
    [EnumMember(Value = "team2Protest")] Team2Protest,
    [EnumMember(Value = "team1Coach")] Team1Coach,
    [EnumMember(Value = "team2Coach")] Team2Coach,
    /// <summary>
    /// Signed once the result is confirmed; until then the scoresheet marks the result unofficial.
    /// </summary>
    [EnumMember(Value = "gameResult")] GameResult
}
