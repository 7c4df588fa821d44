// ReSharper disable InconsistentNaming
using System.Runtime.Serialization;
// ReSharper disable UnusedMember.Global

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Enums for the REST data contracts. Data-contract serialization writes and reads the
    /// upper-case EnumMember text rather than the C# name. None of these enums has an unset member,
    /// so the first member is the default. For this enum, the default is Junior.
    /// </summary>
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

    /// <summary>
    /// The competition's gender. MIXED is a value here but not in the person-level Gender enum.
    /// </summary>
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

    /// <summary>
    /// Multi-word values use underscores in their text, such as WORLD_CHAMPIONSHIPS.
    /// </summary>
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

    /// <summary>
    /// Unlike the other multi-word values here, FORFEITAGAINST has no underscore. The text must
    /// match as spelled.
    /// </summary>
    [DataContract]
    public enum CompletionStatus
    {
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,

        [EnumMember(Value = "COMPLETE")]
        Complete,

        [EnumMember(Value = "FORFEIT")]
        Forfeit,

        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst
    }

    /// <summary>
    /// A person's gender. Unknown is first, so it is the default.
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

    /// <summary>
    /// A fixture's lifecycle state. Scheduled is the default. Both COMPLETE and FINISHED exist as
    /// separate values, and COMPLETE also appears in CompletionStatus.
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
        Bye
    }

    /// <summary>
    /// Regular is the default.
    /// </summary>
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

    /// <summary>
    /// Roles for people attached to a team or match. Multi-word roles use underscores in their
    /// text, such as HEAD_COACH.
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

    /// <summary>
    /// Same HALF and PERIOD text as the live stream's TimeoutCountingStyle, but with no unspecified
    /// member, so the default is Half.
    /// </summary>
    [DataContract]
    public enum TimeoutsStyle
    {
        [EnumMember(Value = "HALF")]
        Half,

        [EnumMember(Value = "PERIOD")]
        Period
    }
}
