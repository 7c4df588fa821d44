/*
 * What a head coach challenge disputes. The members are numbered zero to nine in declaration order
 * and serialized by member name, so renaming or reordering them changes the serialized name or
 * number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;

[DataContract]
public enum HeadCoachChallengeSubType
{
    [EnumMember] GameOrShotClock,
    [EnumMember] TwoPoints,
    [EnumMember] ThreePoints,
    [EnumMember] FreeThrowShooter,
    [EnumMember] OutOfBounds,
    [EnumMember] Foul,
    [EnumMember] GoalTendingOrBasketInterference,
    [EnumMember] InvolvementInActOfViolence,
    [EnumMember] Possession,
    [EnumMember] BackcourtViolation,
}
