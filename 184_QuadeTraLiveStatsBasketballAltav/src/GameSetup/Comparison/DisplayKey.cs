/*
 * Lists the game setup fields a comparison can key on, each serialized as the string in its
 * EnumMember attribute and not as its number. The members run in groups: match and competition
 * details, then team fields, then player, team member and official fields. Each person group opens
 * on a bare member (Player, TeamMember, Official) before its specific fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison
{
    /// <summary>
    /// With DataContract on the enum, only members carrying EnumMember take part in serialization,
    /// and the Value text is what goes on the wire. Renaming a C# member leaves that text as it is,
    /// but changing a Value string breaks any client that matches on it.
    /// </summary>
    [DataContract]
    public enum DisplayKey
    {
        /// <summary>
        /// Numbers are implicit from 0 in declaration order. Inserting a member above another
        /// shifts the value of every member after it wherever the integer form is stored or
        /// compared.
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

        [EnumMember(Value = "player")]
        Player,

        /// <summary>
        /// The player, team member and official groups repeat the same name, surname, international
        /// name, id, external id, TV name, nickname and pronunciation keys that IPersonViewModel
        /// exposes. Each group then adds its own keys, such as position, playing number or shirt
        /// number for players and type for team members.
        /// </summary>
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
        /// The wire value keeps a capital O, so clients must send and expect exactly "Official".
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
        /// The trailing comma is legal C#. Adding new keys at the end keeps every earlier number
        /// unchanged.
        /// </summary>
        [EnumMember(Value = "officialShirtNumber")]
        OfficialShirtNumber,
    }
}
