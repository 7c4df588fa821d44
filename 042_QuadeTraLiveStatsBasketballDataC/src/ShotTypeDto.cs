/*
 * Shot types serialized as strings, from None = 0 through BlockedShot = 20. Several strings repeat
 * those of ActionSubtypeDto, some with other casing, such as tipIn here against tipin there.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum ShotTypeDto
{
    [EnumMember(Value = "none")] None,
    [EnumMember(Value = "dunk")] Dunk,
    [EnumMember(Value = "layup")] Layup,
    [EnumMember(Value = "fadeaway")] Fadeaway,
    [EnumMember(Value = "tipIn")] TipIn,
    [EnumMember(Value = "jumpShot")] JumpShot,
    [EnumMember(Value = "alleyOop")] AlleyOop,
    /// <summary>
    /// FloatingJumpShot through WrongBasket, and BlockedShot, have no member with the same string
    /// in ActionSubtypeDto, so a mapping into that enum has no target for them.
    /// </summary>
    [EnumMember(Value = "floatingJumpShot")] FloatingJumpShot,
    [EnumMember(Value = "fadeawayJumpShot")] FadeawayJumpShot,
    [EnumMember(Value = "turnaroundJumpShot")] TurnaroundJumpShot,
    [EnumMember(Value = "stepBackJumpShot")] StepBackJumpShot,
    [EnumMember(Value = "pullUpJumpShot")] PullUpJumpShot,
    [EnumMember(Value = "hookShot")] HookShot,
    [EnumMember(Value = "drivingLayup")] DrivingLayup,
    [EnumMember(Value = "wrongBasket")] WrongBasket,
    [EnumMember(Value = "reverseLayup")] ReverseLayup,
    [EnumMember(Value = "euroStep")] EuroStep,
    [EnumMember(Value = "alleyOopDunk")] AlleyOopDunk,
    [EnumMember(Value = "tipInDunk")] TipInDunk,
    [EnumMember(Value = "tipInLayup")] TipInLayup,
    [EnumMember(Value = "blockedShot")] BlockedShot
}
