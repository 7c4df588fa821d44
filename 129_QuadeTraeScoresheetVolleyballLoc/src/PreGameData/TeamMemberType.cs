/*
 * Member roles for TeamMember, serialized as the camelCase strings coach, assistantCoach and
 * captain.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public enum TeamMemberType
    {
        [EnumMember(Value = "coach")]
        Coach,

        [EnumMember(Value = "assistantCoach")]
        AssistantCoach,

        [EnumMember (Value = "captain")]
        Captain
    }
}
