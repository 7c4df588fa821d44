/*
 * Reasons for a jump-ball situation, numbered 35 to 39 in order; no member has value 0, so an
 * unset field holds an unnamed value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall
{
    [DataContract]
    public enum JumpBallSituationReason
    {
        [EnumMember]
        HeldBall = 35,

        [EnumMember]
        LodgedBall = 36,

        [EnumMember]
        ContestedRebound = 37,

        [EnumMember]
        OutOfBoundsRebound = 38,

        [EnumMember]
        OutOfBoundsLooseBall = 39,
    }
}
