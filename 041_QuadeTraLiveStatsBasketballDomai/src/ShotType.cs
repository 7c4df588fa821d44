/*
 * Shot kinds as a DataContract enum serialized by member name. Several names also appear in
 * ActionSubtype with different numbers: Dunk is 1 in both, but JumpShot is 8 here while Jumpshot
 * is 5 there.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public enum ShotType
{
    /// <summary>
    /// None is 0 and so the default; the members run in order up to WrongBasket at 17.
    /// </summary>
    [EnumMember]
    None,
    [EnumMember]
    Dunk,
    [EnumMember]
    Layup,
    [EnumMember]
    ReverseLayup,
    [EnumMember]
    EuroStep,
    [EnumMember]
    AlleyOopDunk,
    [EnumMember]
    TipInDunk,
    [EnumMember]
    TipInLayup,
    [EnumMember]
    JumpShot,
    [EnumMember]
    AlleyOop,
    [EnumMember]
    FloatingJumpShot,
    [EnumMember]
    FadeAwayJumpShot,
    [EnumMember]
    TurnaroundJumpShot,
    [EnumMember]
    StepBackJumpShot,
    [EnumMember]
    PullUpJumpShot,
    [EnumMember]
    HookShot,
    [EnumMember]
    DrivingLayup,
    [EnumMember]
    WrongBasket
}
