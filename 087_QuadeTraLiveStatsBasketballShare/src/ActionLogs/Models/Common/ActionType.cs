/*
 * Lists the kinds of game action; DataContract serialization writes each one as the camelCase
 * string in its EnumMember Value, not as its C# name or number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

/// <summary>
/// The members have implicit numbers from 0 upward in declaration order. Inserting a member partway
/// through shifts the numbers of every later member, but their serialized strings stay the same.
/// </summary>
[DataContract]
public enum ActionType
{
    [EnumMember(Value = "assist")]
    Assist,
    [EnumMember(Value = "block")]
    Block,
    [EnumMember(Value = "fieldGoal")]
    FieldGoal,
    [EnumMember(Value = "foul")]
    Foul,
    [EnumMember(Value = "foulOn")]
    FoulOn,
    [EnumMember(Value = "freeThrow")]
    FreeThrow,
    [EnumMember(Value = "initialJumpBall")]
    InitialJumpBall,
    [EnumMember(Value = "initialJumpBallResult")]
    InitialJumpBallResult,
    [EnumMember(Value = "jumpBallSituation")]
    JumpBallSituation,
    [EnumMember(Value = "offensiveFoulTurnover")]
    OffensiveFoulTurnover,
    [EnumMember(Value = "rebound")]
    Rebound,
    [EnumMember(Value = "steal")]
    Steal,
    [EnumMember(Value = "substitution")]
    Substitution,
    [EnumMember(Value = "timeout")]
    Timeout,
    [EnumMember(Value = "turnover")]
    Turnover,
    [EnumMember(Value = "headCoachChallenge")]
    HeadCoachChallenge,
    [EnumMember(Value = "participation")]
    Participation,
    [EnumMember(Value = "fightingFoul")]
    FightingFoul,
}
