/*
 * Defines the version-one enumerations for match type, player enrollment year, staff role and
 * timeout style. Each enum is a data contract, and each member serializes as its EnumMember text
 * rather than its C# name, so renaming a member leaves the written form unchanged while editing a
 * Value string changes it. No member has an explicit number, so values count from zero in
 * declaration order and the first member of each enum is its default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum MatchType
{
    [EnumMember(Value = "REGULAR")]
    Regular,

    [EnumMember(Value = "PRESEASON")]
    PreSeason,

    [EnumMember(Value = "FINALS")]
    Finals
}

[DataContract]
public enum PlayerEnrollmentYear
{
    [EnumMember(Value = "FRESHMAN")]
    Freshman,

    [EnumMember(Value = "SOPHOMORE")]
    Sophomore,

    [EnumMember(Value = "JUNIOR")]
    Junior,

    [EnumMember(Value = "SENIOR")]
    Senior
}

/// <summary>
/// There are twenty members, running from Captain at 0 to Timekeeper at 19; inserting one shifts
/// the number of every member after it.
/// </summary>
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

    [EnumMember(Value = "CREW_CHIEF")]
    CrewChief,

    [EnumMember(Value = "TECHNICAL_DELEGATE")]
    TechnicalDelegate,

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

[DataContract]
public enum TimeoutsStyle
{
    [EnumMember(Value = "HALF")]
    Half,

    [EnumMember(Value = "PERIOD")]
    Period,

    [EnumMember(Value = "UNLIMITED")]
    Unlimited        
}
