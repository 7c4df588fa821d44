/*
 * Reasons a jump-ball situation arises, as a data-contract enum serialized by name; HeldBall is
 * first, so it is 0 and the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum JumpBallSituationReason
    {
        [EnumMember]
        HeldBall,
        [EnumMember]
        OutOfBoundsLooseBall,
        [EnumMember]
        ContestedRebound,
        [EnumMember]
        BlockTieUp,
        [EnumMember]
        OutOfBoundsRebound,
        [EnumMember]
        LodgedBall
    }
}
