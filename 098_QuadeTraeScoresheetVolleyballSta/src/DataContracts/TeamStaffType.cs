/*
 * Lists team staff roles, each serialized as the upper-case string in its EnumMember value, such
 * as HEAD_COACH.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public enum TeamStaffType
    {
        [EnumMember(Value = "CAPTAIN")]
        Captain,
        [EnumMember(Value = "HEAD_COACH")]
        HeadCoach,
        [EnumMember(Value = "COACH")]
        Coach,
        [EnumMember(Value = "ASSISTANT_COACH")]
        AssistantCoach
    }
}
