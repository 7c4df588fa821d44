/*
 * Names the shot variants an action can carry, as a data-contract enum whose members serialize by
 * name and are numbered from 0 upward in declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions
{
    [DataContract]
    public enum ShotSubtype
    {
        /// <summary>
        /// None is 0, so an unset ShotSubtype field holds None by default.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Dunk,
        [EnumMember]
        Layup,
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
        WrongBasket,
        [EnumMember]
        ReverseLayup,
        [EnumMember]
        EuroStep,
        [EnumMember]
        AlleyOopDunk,
        [EnumMember]
        TipInDunk,
        [EnumMember]
        TipInLayup
    }
}
