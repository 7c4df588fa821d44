/*
 * Lists the calls a head coach challenge can be about, as a data-contract enum serialized by
 * member name; values count up from 0 in declaration order, so GameOrShotClock is 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions
{
    [DataContract]
    public enum HeadCoachChallengeSubtype
    {
        [EnumMember]
        GameOrShotClock,
        [EnumMember]
        TwoPoints,
        [EnumMember]
        ThreePoints,
        [EnumMember]
        FreeThrowShooter,
        [EnumMember]
        OutOfBounds,
        [EnumMember]
        Foul,
        [EnumMember]
        GoalTendingOrBasketInterference,
        [EnumMember]
        InvolvementInActOfViolence,
        [EnumMember]
        Possession,
        [EnumMember]
        BackcourtViolation
    }
}
