/*
 * Kinds of team staff member, as strings; Coach is 0 and so the default, and PlayerAsCoach is a
 * member of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum TeamMemberTypeDto
{
    [EnumMember(Value = "coach")] Coach,
    [EnumMember(Value = "assistantCoach")] AssistantCoach,
    [EnumMember(Value = "accompanyingDelegationMember")] AccompanyingDelegationMember,
    [EnumMember(Value = "playerAsCoach")] PlayerAsCoach,
}
