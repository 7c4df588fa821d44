/*
 * What a head coach challenge reviews, serialized as strings; GameOrShotClock is 0 and so the
 * default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum HeadCoachChallengeSubTypeDto
{
    [EnumMember(Value = "gameOrShotClock")] GameOrShotClock,
    [EnumMember(Value = "twoPoints")] TwoPoints,
    [EnumMember(Value = "threePoints")] ThreePoints,
    [EnumMember(Value = "freeThrowShooter")] FreeThrowShooter,
    [EnumMember(Value = "outOfBounds")] OutOfBounds,
    [EnumMember(Value = "foul")] Foul,
    [EnumMember(Value = "goalTendingOrBasketInterference")]  GoalTendingOrBasketInterference,
    [EnumMember(Value = "involvementInActOfViolence")] InvolvementInActOfViolence,
    [EnumMember(Value = "possession")] Possession,
    /// <summary>
    /// The string "backcourtViolation" has a lower-case c, unlike "backCourt" in ActionSubtypeDto;
    /// the strings are matched exactly, so the two do not correspond.
    /// </summary>
    [EnumMember(Value = "backcourtViolation")] BackcourtViolation
}
