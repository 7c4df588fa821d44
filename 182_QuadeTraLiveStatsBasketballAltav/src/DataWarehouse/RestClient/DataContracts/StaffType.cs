/*
 * Roles a team or match staff member can hold, each serialized as the upper-case string in its
 * EnumMember attribute rather than its C# name. Numeric values follow declaration order, from
 * Captain at 0 to Timekeeper at 17. Reordering the members would change their integer values,
 * while the wire strings would stay the same.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum StaffType
    {
        [EnumMember(Value = "CAPTAIN")]
        Captain,
        [EnumMember(Value = "VICE_CAPTAIN")]
        ViceCaptain,
        [EnumMember(Value = "HEAD_COACH")]
        HeadCoach,
        [EnumMember(Value = "COACH")]
        Coach,
        [EnumMember(Value = "ASSISTANT_COACH")]
        AssistantCoach,
        [EnumMember(Value = "UMPIRE")]
        Umpire,
        [EnumMember(Value = "REFEREE")]
        Referee,
        [EnumMember(Value = "TEAM")]
        Team,
        [EnumMember(Value = "MEDICAL_STAFF")]
        MedicalStaff,
        [EnumMember(Value = "MATCH_OFFICIAL")]
        MatchOfficial,
        [EnumMember(Value = "COMMISSIONER")]
        Commissioner,
        [EnumMember(Value = "STATISTICIAN")]
        Statistician,
        [EnumMember(Value = "ASSISTANT_REFEREE")]
        AssistantReferee,
        [EnumMember(Value = "RESERVE_REFEREE")]
        ReserveReferee,
        [EnumMember(Value = "RESERVE_ASSISTANT_REFEREE")]
        ReserveAssistantReferee,
        [EnumMember(Value = "SCOREKEEPER")]
        Scorekeeper,
        [EnumMember(Value = "ASSISTANT_SCOREKEEPER")]
        AssistantScorekeeper,
        [EnumMember(Value = "TIMEKEEPER")]
        Timekeeper
    }
}
