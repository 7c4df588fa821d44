/*
 * Enumerations for the football pre-match data contracts, with each member pinned to the
 * upper-case string it has on the wire. The C# names are PascalCase forms of those strings with
 * the underscores removed, and the EnumMember values are what tie each name to its string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
    // Pre-match enums are read from upper-case wire strings (the EnumMember values) by the
    // TolerantStringEnumConverter the client registers; an unknown value reads as null.

    [DataContract]
    public enum AgeGroup
    {
        /// <summary>
        /// Member numbers follow declaration order from 0 and are not set explicitly, so inserting
        /// a member above others renumbers them. The wire value is the string, which stays fixed.
        /// </summary>
        [EnumMember(Value = "JUNIOR")] Junior,
        [EnumMember(Value = "SENIOR")] Senior,
        [EnumMember(Value = "MASTERS")] Masters
    }

    [DataContract]
    public enum CompetitionGender
    {
        /// <summary>
        /// MALE and FEMALE appear both here and in Gender; which enum a string becomes depends only
        /// on the type of the property being read.
        /// </summary>
        [EnumMember(Value = "MALE")] Male,
        [EnumMember(Value = "FEMALE")] Female,
        [EnumMember(Value = "MIXED")] Mixed
    }

    [DataContract]
    public enum CompetitionStandard
    {
        /// <summary>
        /// Wire names separate words with underscores, so GRASS_ROOTS maps to GrassRoots, while
        /// NONCONTINENTAL_CHAMPIONSHIPS is a single word in both forms.
        /// </summary>
        [EnumMember(Value = "GRASS_ROOTS")] GrassRoots,
        [EnumMember(Value = "OLYMPICS")] Olympics,
        [EnumMember(Value = "WORLD_CHAMPIONSHIPS")] WorldChampionships,
        [EnumMember(Value = "ZONE_CHAMPIONSHIPS")] ZoneChampionships,
        [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")] NoncontinentalChampionships,
        [EnumMember(Value = "FRIENDLIES")] Friendlies,
        /// <summary>
        /// INTERNATIONAL is also a GeographicRegion value; the two enums are read independently.
        /// </summary>
        [EnumMember(Value = "INTERNATIONAL")] International,
        [EnumMember(Value = "REGION")] Region,
        [EnumMember(Value = "ELITE")] Elite,
        [EnumMember(Value = "TIER2")] Tier2,
        [EnumMember(Value = "TIER3")] Tier3
    }

    [DataContract]
    public enum Gender
    {
        /// <summary>
        /// Unknown is declared first, so it is also default(Gender), the value an unset field
        /// holds.
        /// </summary>
        [EnumMember(Value = "UNKNOWN")] Unknown,
        [EnumMember(Value = "MALE")] Male,
        [EnumMember(Value = "FEMALE")] Female
    }

    [DataContract]
    public enum GeographicRegion
    {
        [EnumMember(Value = "LOCAL")] Local,
        [EnumMember(Value = "STATE")] State,
        [EnumMember(Value = "NATIONAL")] National,
        [EnumMember(Value = "INTERNATIONAL")] International
    }

    /// <summary>
    /// The service's image size codes, the same as the keys of ImageSet.
    /// </summary>
    [DataContract]
    public enum ImageSize
    {
        [EnumMember(Value = "T1")] T1,
        [EnumMember(Value = "S1")] S1,
        [EnumMember(Value = "M1")] M1,
        [EnumMember(Value = "L1")] L1
    }

    [DataContract]
    public enum MatchType
    {
        [EnumMember(Value = "REGULAR")] Regular,
        /// <summary>
        /// The wire string PRESEASON has no underscore, yet the member is PreSeason; only the
        /// EnumMember value ties them together.
        /// </summary>
        [EnumMember(Value = "PRESEASON")] PreSeason,
        [EnumMember(Value = "FINALS")] Finals
    }

    [DataContract]
    public enum OfficialType
    {
        [EnumMember(Value = "REFEREE")] Referee,
        [EnumMember(Value = "BENCH_OFFICIAL")] BenchOfficial,
        [EnumMember(Value = "SCORING_OFFICIAL")] ScoringOfficial,
        [EnumMember(Value = "VIDEO_REPLAY_OFFICIAL")] VideoReplayOfficial,
        [EnumMember(Value = "FOURTH_OFFICIAL")] FourthOfficial
    }

    [DataContract]
    public enum PlayingPosition
    {
        [EnumMember(Value = "GOALKEEPER")] Goalkeeper,
        [EnumMember(Value = "CENTER_BACK")] CenterBack,
        [EnumMember(Value = "LEFT_BACK")] LeftBack,
        [EnumMember(Value = "RIGHT_BACK")] RightBack,
        [EnumMember(Value = "LEFT_HALF")] LeftHalf,
        [EnumMember(Value = "RIGHT_HALF")] RightHalf,
        [EnumMember(Value = "SWEEPER")] Sweeper,
        [EnumMember(Value = "WING_BACK")] WingBack,
        [EnumMember(Value = "DEFENSIVE_MIDFIELDER")] DefensiveMidfielder,
        [EnumMember(Value = "CENTRAL_MIDFIELDER")] CentralMidfielder,
        [EnumMember(Value = "LEFT_MIDFIELDER")] LeftMidfielder,
        [EnumMember(Value = "RIGHT_MIDFIELDER")] RightMidfielder,
        [EnumMember(Value = "ATTACKING_MIDFIELDER")] AttackingMidfielder,
        [EnumMember(Value = "LEFT_WING_FORWARD")] LeftWingForward,
        [EnumMember(Value = "RIGHT_WING_FORWARD")] RightWingForward,
        [EnumMember(Value = "SECOND_STRIKER")] SecondStriker,
        [EnumMember(Value = "CENTER_FORWARD")] CenterForward,
        [EnumMember(Value = "STRIKER")] Striker,
        [EnumMember(Value = "SUBSTITUTE")] Substitute,
        /// <summary>
        /// Unknown is declared last here, so its number is 19 and default(PlayingPosition) is
        /// Goalkeeper.
        /// </summary>
        [EnumMember(Value = "UNKNOWN")] Unknown
    }

    [DataContract]
    public enum TeamStaffType
    {
        [EnumMember(Value = "MANAGER")] Manager,
        /// <summary>
        /// PLAYER is a staff type as well, separate from the PlayingPosition values.
        /// </summary>
        [EnumMember(Value = "COACH")] Coach,
        [EnumMember(Value = "RESERVE")] Reserve,
        [EnumMember(Value = "TEAM_CAPTAIN")] TeamCaptain,
        [EnumMember(Value = "PLAYER")] Player
    }
}
