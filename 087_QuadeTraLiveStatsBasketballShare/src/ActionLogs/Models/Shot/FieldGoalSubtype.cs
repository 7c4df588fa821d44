/*
 * Shot styles for a field goal, coded 0 to 19 in declaration order, with None as zero.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public enum FieldGoalSubtype
{
    [EnumMember]
    None = 0,

    [EnumMember]
    Dunk = 1,

    [EnumMember]
    Layup = 2,

    [EnumMember]
    JumpShot = 3,

    [EnumMember]
    AlleyOop = 4,

    [EnumMember]
    FadeAway = 5,

    [EnumMember]
    TipIn = 6,

    [EnumMember]
    FloatingJumpShot = 7,

    [EnumMember]
    FadeAwayJumpShot = 8,

    [EnumMember]
    TurnaroundJumpShot = 9,

    [EnumMember]
    StepBackJumpShot = 10,

    [EnumMember]
    PullUpJumpShot = 11,

    [EnumMember]
    HookShot = 12,

    [EnumMember]
    DrivingLayup = 13,

    [EnumMember]
    WrongBasket = 14,

    [EnumMember]
    ReverseLayup = 15,

    [EnumMember]
    EuroStep = 16,

    /// <summary>
    /// AlleyOopDunk, TipInDunk and TipInLayup are plain codes 17 to 19. They are not combinations
    /// of the AlleyOop, TipIn, Dunk and Layup values.
    /// </summary>
    [EnumMember]
    AlleyOopDunk = 17,

    [EnumMember]
    TipInDunk = 18,

    [EnumMember]
    TipInLayup = 19,
}
