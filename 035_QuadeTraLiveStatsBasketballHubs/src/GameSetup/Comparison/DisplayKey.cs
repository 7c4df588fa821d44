/*
 * Enumerates the display keys, grouped by subject: match, venue and competition details, then
 * period settings, then team, player, team member and official fields. Each member carries a
 * camel-case string through EnumMember, and DataContract serialization writes and reads that
 * string in place of the member name. Members take integer values 0, 1, 2 and so on in declaration
 * order, so the string form and the number are two separate identities of the same key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;

/// <summary>
/// Under DataContract the serializer uses each EnumMember Value as the wire text, so renaming a
/// member keeps the contract stable as long as its Value stays the same, while changing a Value
/// breaks the contract.
/// </summary>
[DataContract]
public enum DisplayKey
{
    /// <summary>
    /// MatchNumber is declared first, so it has the integer value 0 and is what an unassigned
    /// DisplayKey holds. The match, venue and competition keys run from here to MatchId.
    /// </summary>
    [EnumMember(Value = "matchNumber")]
    MatchNumber,

    [EnumMember(Value = "competitionName")]
    CompetitionName,

    [EnumMember(Value = "matchExternalId")]
    MatchExternalId,

    [EnumMember(Value = "scheduledOn")]
    ScheduledOn,

    [EnumMember(Value = "matchCountry")]
    MatchCountry,

    [EnumMember(Value = "matchCity")]
    MatchCity,

    [EnumMember(Value = "venueName")]
    VenueName,

    [EnumMember(Value = "venueNameInternational")]
    VenueNameInternational,

    [EnumMember(Value = "court")]
    Court,

    [EnumMember(Value = "competitionNameInternational")]
    CompetitionNameInternational,

    [EnumMember(Value = "leagueAbbreviation")]
    LeagueAbbreviation,

    [EnumMember(Value = "matchId")]
    MatchId,

    /// <summary>
    /// PeriodCount, PeriodLength and OvertimePeriodLength form the period settings group, between
    /// the match keys and the team keys.
    /// </summary>
    [EnumMember(Value = "periodCount")]
    PeriodCount,

    [EnumMember(Value = "periodLength")]
    PeriodLength,

    [EnumMember(Value = "overtimePeriodLength")]
    OvertimePeriodLength,

    /// <summary>
    /// The keys from TeamId to TeamWebsite share the team prefix in both the member name and the
    /// wire string.
    /// </summary>
    [EnumMember(Value = "teamId")]
    TeamId,

    [EnumMember(Value = "teamName")]
    TeamName,

    [EnumMember(Value = "teamShortName")]
    TeamShortName,

    [EnumMember(Value = "teamLongCode")]
    TeamLongCode,

    [EnumMember(Value = "teamShortCode")]
    TeamShortCode,

    [EnumMember(Value = "dwhTeamId")]
    DwhTeamId,

    [EnumMember(Value = "teamNameInternational")]
    TeamNameInternational,

    [EnumMember(Value = "teamShortNameInternational")]
    TeamShortNameInternational,

    [EnumMember(Value = "teamCodeInternational")]
    TeamCodeInternational,

    [EnumMember(Value = "teamWebsite")]
    TeamWebsite,

    /// <summary>
    /// Player stands alone ahead of its prefixed fields, as TeamMember and Official do for their
    /// groups. The player run continues to PlayerLicense and includes Year, IsCaptain and
    /// SportClass, whose wire strings have no player prefix.
    /// </summary>
    [EnumMember(Value = "player")]
    Player,

    [EnumMember(Value = "playerName")]
    PlayerName,

    [EnumMember(Value = "playerSurname")]
    PlayerSurname,

    [EnumMember(Value = "playerInternationalName")]
    PlayerInternationalName,

    [EnumMember(Value = "playerInternationalSurname")]
    PlayerInternationalSurname,

    [EnumMember(Value = "playerId")]
    PlayerId,

    [EnumMember(Value = "playerExternalId")]
    PlayerExternalId,

    [EnumMember(Value = "playerTvName")]
    PlayerTvName,

    [EnumMember(Value = "playerNickname")]
    PlayerNickname,

    [EnumMember(Value = "playerNamePronunciation")]
    PlayerNamePronunciation,

    [EnumMember(Value = "playerPlayingNumber")]
    PlayerPlayingNumber,

    [EnumMember(Value = "playerPosition")]
    PlayerPosition,

    [EnumMember(Value = "playerShirtNumber")]
    PlayerShirtNumber,

    [EnumMember(Value = "playerHeight")]
    PlayerHeight,

    [EnumMember(Value = "playerClassification")]
    PlayerClassification,

    [EnumMember(Value = "playerGender")]
    PlayerGender,

    [EnumMember(Value = "playerDob")]
    PlayerDob,

    [EnumMember(Value = "year")]
    Year,

    [EnumMember(Value = "playerNationalityCode")]
    PlayerNationalityCode,

    [EnumMember(Value = "playerNationalityCodeIoc")]
    PlayerNationalityCodeIoc,

    [EnumMember(Value = "playerNationality")]
    PlayerNationality,

    [EnumMember(Value = "playerScoreboardName")]
    PlayerScoreboardName,

    [EnumMember(Value = "playerCountry")]
    PlayerCountry,

    [EnumMember(Value = "isCaptain")]
    IsCaptain,

    [EnumMember(Value = "sportClass")]
    SportClass,

    [EnumMember(Value = "playerLicense")]
    PlayerLicense,

    /// <summary>
    /// The team member keys run from here to TeamMemberLicense. They repeat the player name fields
    /// but add TeamMemberType and have no shirt number.
    /// </summary>
    [EnumMember(Value = "teamMember")]
    TeamMember,

    [EnumMember(Value = "teamMemberName")]
    TeamMemberName,

    [EnumMember(Value = "teamMemberSurname")]
    TeamMemberSurname,

    [EnumMember(Value = "teamMemberInternationalName")]
    TeamMemberInternationalName,

    [EnumMember(Value = "teamMemberInternationalSurname")]
    TeamMemberInternationalSurname,

    [EnumMember(Value = "teamMemberId")]
    TeamMemberId,

    [EnumMember(Value = "teamMemberExternalId")]
    TeamMemberExternalId,

    [EnumMember(Value = "teamMemberTvName")]
    TeamMemberTvName,

    [EnumMember(Value = "teamMemberNickname")]
    TeamMemberNickname,

    [EnumMember(Value = "teamMemberNamePronunciation")]
    TeamMemberNamePronunciation,

    [EnumMember(Value = "teamMemberType")]
    TeamMemberType,

    [EnumMember(Value = "teamMemberCountry")]
    TeamMemberCountry,

    [EnumMember(Value = "teamMemberLicense")]
    TeamMemberLicense,

    /// <summary>
    /// The wire string here starts with a capital letter, unlike every other Value in this enum, so
    /// anything reading or writing this contract must use it exactly as written.
    /// </summary>
    [EnumMember(Value = "Official")]
    Official,

    [EnumMember(Value = "officialName")]
    OfficialName,

    [EnumMember(Value = "officialSurname")]
    OfficialSurname,

    [EnumMember(Value = "officialInternationalName")]
    OfficialInternationalName,

    [EnumMember(Value = "officialInternationalSurname")]
    OfficialInternationalSurname,

    [EnumMember(Value = "officialId")]
    OfficialId,

    [EnumMember(Value = "officialExternalId")]
    OfficialExternalId,

    [EnumMember(Value = "officialTvName")]
    OfficialTvName,

    [EnumMember(Value = "officialNickname")]
    OfficialNickname,

    [EnumMember(Value = "officialNamePronunciation")]
    OfficialNamePronunciation,

    [EnumMember(Value = "officialCountry")]
    OfficialCountry,

    /// <summary>
    /// This is the last member and has the highest integer value. Appending new keys after it
    /// leaves every existing value unchanged, while inserting one earlier shifts the integer of
    /// each key that follows it.
    /// </summary>
    [EnumMember(Value = "officialShirtNumber")]
    OfficialShirtNumber,
}
