/*
 * Keys that name match, competition, team, player, team member and official details, followed by
 * two licence keys. Each member serializes as the exact Value string in its EnumMember attribute,
 * so that string, not the C# name, is the serialized form. The numbers are implicit and follow
 * declaration order, so the position of a member fixes its number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

[DataContract]
public enum DisplayKey
{
    /// <summary>
    /// The match-level keys run from here through OvertimePeriodLength. None of them has a team,
    /// player or official prefix.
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

    [EnumMember(Value = "periodCount")]
    PeriodCount,

    [EnumMember(Value = "periodLength")]
    PeriodLength,

    [EnumMember(Value = "overtimePeriodLength")]
    OvertimePeriodLength,

    /// <summary>
    /// Every team key starts with team in both its C# name and its serialized value, except
    /// DwhTeamId, whose value starts with dwh.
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
    /// Player opens the player block and is followed by keys prefixed with player. Year, IsCaptain
    /// and SportClass sit inside this block without that prefix.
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

    /// <summary>
    /// Year has no player prefix, yet it is declared between PlayerDob and PlayerNationalityCode,
    /// so it takes the implicit number after PlayerDob.
    /// </summary>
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

    /// <summary>
    /// The team member keys repeat the player name, surname, international name, id, external id,
    /// TV name, nickname and pronunciation keys. They add TeamMemberType and TeamMemberCountry.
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

    /// <summary>
    /// The official keys follow the same name and identity pattern and add OfficialCountry and
    /// OfficialShirtNumber.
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

    [EnumMember(Value = "officialShirtNumber")]
    OfficialShirtNumber,

    /// <summary>
    /// The two licence keys come after the official block, not inside their player and team member
    /// groups. Inserting new keys before them would change their implicit numbers.
    /// </summary>
    [EnumMember(Value = "playerLicense")]
    PlayerLicense,

    [EnumMember(Value = "teamMemberLicense")]
    TeamMemberLicense
}
