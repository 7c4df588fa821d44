/*
 * V2 staff roles, with the same names, order and camelCase stored strings as V1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public enum TeamMemberType
{
    [EnumMember(Value = "coach")]
    Coach,

    [EnumMember(Value = "assistantCoach")]
    AssistantCoach,

    [EnumMember(Value = "captain")]
    Captain
}
