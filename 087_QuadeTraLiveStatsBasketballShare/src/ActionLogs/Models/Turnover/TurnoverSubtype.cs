/*
 * Turnover causes with fixed numeric codes, serialized by member name. The codes are not declared
 * in numeric order.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

[DataContract]
public enum TurnoverSubtype
{
    [EnumMember]
    None = 0,

    /// <summary>
    /// Goal tending on offense.
    /// </summary>
    [EnumMember]
    OffensiveGoalTending = 7,

    [EnumMember]
    BallHandling = 8,

    [EnumMember]
    BadPass = 9,

    [EnumMember]
    OverAndBack = 10,

    [EnumMember]
    BackCourt = 11,

    [EnumMember]
    DoubleDribble = 12,

    [EnumMember]
    OutOfBounds = 13,

    [EnumMember]
    Travel = 14,

    [EnumMember]
    ShotClock = 15,

    /// <summary>
    /// Offensive is 17, the same code as FoulSubtype.Offensive, and code 16 is not used here.
    /// </summary>
    [EnumMember]
    Offensive = 17,

    [EnumMember]
    Sec3 = 18,

    [EnumMember]
    Sec5 = 19,

    [EnumMember]
    Sec8 = 20,

    [EnumMember]
    Sec24 = 21,

    [EnumMember]
    Other = 49,

    [EnumMember]
    LostBall = 50,

    /// <summary>
    /// PlayerOutOfBounds 54, Dribbling 53, JumpBall 55, Sec10BackCourt 51 and LaneViolation 52 are
    /// declared out of numeric order. Keep each explicit code when reordering.
    /// </summary>
    [EnumMember]
    PlayerOutOfBounds = 54,
    [EnumMember]
    Dribbling = 53,
    [EnumMember]
    JumpBall = 55,

    [EnumMember]
    Sec10BackCourt = 51,
    [EnumMember]
    LaneViolation = 52
}
