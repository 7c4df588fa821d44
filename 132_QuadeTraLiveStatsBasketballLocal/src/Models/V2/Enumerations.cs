/*
 * Defines the version-two enumerations for competitions, matches, courts, images, people and
 * staff, each a data contract whose members serialize as their EnumMember text. MatchType,
 * PlayerEnrollmentYear, StaffType and TimeoutsStyle repeat the version-one type names and wire
 * strings in another namespace, so code importing both namespaces must qualify them. Members have
 * no explicit numbers, so each enum counts from zero in declaration order and its first member is
 * the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public enum AgeGroup
{
    [EnumMember(Value = "JUNIOR")]
    Junior,

    [EnumMember(Value = "SENIOR")]
    Senior,

    [EnumMember(Value = "MASTERS")]
    Masters
}

[DataContract]
public enum CompetitionGender
{
    [EnumMember(Value = "MALE")]
    Male,

    [EnumMember(Value = "FEMALE")]
    Female,

    [EnumMember(Value = "MIXED")]
    Mixed
}

[DataContract]
public enum CompetitionStandard
{
    [EnumMember(Value = "GRASS_ROOTS")]
    GrassRoots,

    [EnumMember(Value = "OLYMPICS")]
    Olympics,

    [EnumMember(Value = "WORLD_CHAMPIONSHIPS")]
    WorldChampionships,

    [EnumMember(Value = "ZONE_CHAMPIONSHIPS")]
    ZoneChampionships,

    [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")]
    NoncontinentalChampionships,

    [EnumMember(Value = "FRIENDLIES")]
    Friendlies,

    [EnumMember(Value = "INTERNATIONAL")]
    International,

    [EnumMember(Value = "REGION")]
    Region,

    [EnumMember(Value = "ELITE")]
    Elite,

    [EnumMember(Value = "TIER2")]
    Tier2,

    [EnumMember(Value = "TIER3")]
    Tier3
}

[DataContract]
public enum CompletionStatus
{
    [EnumMember(Value = "NOT_COMPLETE")]
    NotComplete,

    [EnumMember(Value = "COMPLETE")]
    Complete,

    [EnumMember(Value = "FORFEIT")]
    Forfeit,

    /// <summary>
    /// The wire text has no underscore between FORFEIT and AGAINST, so serialized data must match
    /// "FORFEITAGAINST" exactly.
    /// </summary>
    [EnumMember(Value = "FORFEITAGAINST")]
    ForfeitAgainst
}

/// <summary>
/// The wire strings are digits one higher than the underlying numbers: Fiba is 0 but serializes as
/// "1", and AltavanNew is 2 but serializes as "3", so parsing the text as an integer gives a
/// different value from casting the enum.
/// </summary>
[DataContract]
public enum CourtType
{
    [EnumMember(Value = "1")]
    Fiba,

    [EnumMember(Value = "2")]
    AltavanOld,

    [EnumMember(Value = "3")]
    AltavanNew
}

/// <summary>
/// Unknown is declared first, so an unset Gender defaults to Unknown rather than Male.
/// </summary>
[DataContract]
public enum Gender
{
    [EnumMember(Value = "UNKNOWN")]
    Unknown,

    [EnumMember(Value = "MALE")]
    Male,

    [EnumMember(Value = "FEMALE")]
    Female
}

[DataContract]
public enum GeographicRegion
{
    [EnumMember(Value = "LOCAL")]
    Local,

    [EnumMember(Value = "STATE")]
    State,

    [EnumMember(Value = "NATIONAL")]
    National,

    [EnumMember(Value = "INTERNATIONAL")]
    International
}

[DataContract]
public enum ImageType
{
    [EnumMember(Value = "HEADER")]
    Header,

    [EnumMember(Value = "FOOTER")]
    Footer
}

/// <summary>
/// Finished and Complete are separate members with separate wire strings, and Scheduled is 0 and
/// therefore the default.
/// </summary>
[DataContract]
public enum MatchStatus
{
    [EnumMember(Value = "SCHEDULED")]
    Scheduled,

    [EnumMember(Value = "IN_PROGRESS")]
    InProgress,

    [EnumMember(Value = "FINISHED")]
    Finished,

    [EnumMember(Value = "COMPLETE")]
    Complete,

    [EnumMember(Value = "POSTPONED")]
    Postponed,

    [EnumMember(Value = "CANCELLED")]
    Cancelled,

    [EnumMember(Value = "BYE")]
    Bye,

    [EnumMember(Value = "DRAFT")]
    Draft,

    [EnumMember(Value = "ABANDONED")]
    Abandoned,

    [EnumMember(Value = "DELAYED")]
    Delayed
}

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
/// Umpire1 and Umpire2 sit right after Umpire, so every later member is two higher than in version
/// one: CrewChief is 6 there but 8 here, and ShotClockOperator, added last, is 22. Converting
/// between the two StaffType enums by numeric cast would pair different roles, while converting by
/// name or wire string keeps them aligned.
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

    [EnumMember(Value = "UMPIRE1")]
    Umpire1,

    [EnumMember(Value = "UMPIRE2")]
    Umpire2,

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
    Timekeeper,

    [EnumMember(Value = "SHOT_CLOCK_OPERATOR")]
    ShotClockOperator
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
