/*
 * Kinds of turnover as a data-contract enum serialized by name, numbered implicitly from 0 in
 * order, so inserting a member shifts every later number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions
{
    [DataContract]
    public enum TurnoverSubtype
    {
        /// <summary>
        /// There is no None member, so an unset field defaults to OffensiveGoalTending, value 0.
        /// </summary>
        [EnumMember]
        OffensiveGoalTending,
        [EnumMember]
        BallHandling,
        [EnumMember]
        BadPass,
        [EnumMember]
        OverAndBack,
        [EnumMember]
        BackCourt,
        [EnumMember]
        DoubleDribble,
        [EnumMember]
        OutOfBounds,
        [EnumMember]
        Travel,
        [EnumMember]
        ShotClock,
        [EnumMember]
        Offensive,
        [EnumMember]
        Sec3,
        [EnumMember]
        Sec5,
        [EnumMember]
        Sec8,
        [EnumMember]
        Sec24,
        [EnumMember]
        Other,
        [EnumMember]
        LostBall,
        [EnumMember]
        PlayerOutOfBounds,
        [EnumMember]
        Dribbling,
        [EnumMember]
        JumpBall,
        [EnumMember]
        Sec10BackCourt,
        /// <summary>
        /// LaneViolation is the last member, value 20; adding members after it keeps existing
        /// numbers.
        /// </summary>
        [EnumMember]
        LaneViolation
    }
}
