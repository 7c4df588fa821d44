/*
 * Non-player team roles, numbered 0 to 3 in order; Coach is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups
{
    [DataContract]
    public enum TeamMemberType
    {
        [EnumMember]
        Coach,
        [EnumMember]
        AssistantCoach,
        [EnumMember]
        AccompanyingDelegationMember,
        [EnumMember]
        PlayerAsCoach,
    }
}
