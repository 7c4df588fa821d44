/*
 * Extension methods that copy each V1 setup record into its V2 type through positional constructor
 * arguments. The caller supplies the Id as a delegate, plus a second number for people, and each
 * delegate is evaluated against the same source record.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Resolvers
{
    public static class GameSetupV1Translator
    {
        /// <summary>
        /// Number is turned into text with ToString, and CourtType is set after construction
        /// through an initializer rather than through the constructor.
        /// </summary>
        public static GeneralGameInfoDtoV2 ExtractGameDetails(this GeneralGameInfoDto source, Func<GeneralGameInfoDto, Id> extractId) => 
            new(extractId(source), source.Number.ToString(), source.CompetitionName, source.ScheduledOn, source.Country, source.City, source.Venue, source.Court, 
                source.SpectatorsCount, source.VenueNameInternational, source.CompetitionNameInternational, source.LeagueAbbreviation, source.IsConferenceGame, 
                source.Gender, source.IsNeutralVenue, source.GameType, source.TimeZone) { CourtType = source.CourtType };
        
        /// <summary>
        /// Arguments are positional, so swapping two neighbouring string or number fields here
        /// would still compile but fill the wrong V2 property.
        /// </summary>
        public static TeamGeneralInfoDtoV2 ExtractTeamDetails(this TeamGeneralInfoDto source, Func<TeamGeneralInfoDto, Id> extractId) => 
            new(extractId(source), source.Name, source.ShortName, source.LongCode, source.ShortCode, source.PrimaryColor, source.SecondaryColor, 
                source.NameInternational, source.ShortNameInternational, source.CodeInternational, source.Website, source.CompetitionWins, 
                source.CompetitionLosses, source.ConferenceWins, source.ConferenceLosses, source.TeamAdvantage, source.IsExhibitionGame);

        /// <summary>
        /// Arguments are evaluated left to right, so extractId runs before extractPno, and both
        /// read the same source.
        /// </summary>
        public static OfficialInfoDtoV2 ExtractOfficial(this OfficialInfoDto source, Func<OfficialInfoDto, Id> extractId, Func<OfficialInfoDto, int> extractPno) => 
            new(extractId(source), extractPno(source), source.Name, source.Surname, source.InternationalName, source.InternationalSurname, source.OfficialType, 
                source.ShirtNumber, source.TvName, source.Nickname, source.NationalityCodeIoc, source.NamePronunciation, source.IsDeleted);
        
        /// <summary>
        /// The staff and player conversions end with a null argument, so that V2 value is never
        /// filled from V1 data.
        /// </summary>
        public static TeamMemberInfoDtoV2 ExtractStaff(this TeamMemberInfoDto source, Func<TeamMemberInfoDto, Id> extractId, Func<TeamMemberInfoDto, int> extractPno) => 
            new(extractId(source), extractPno(source), source.Type, source.Name, source.Surname, source.InternationalName, source.InternationalSurname, 
                source.Country, source.TvName, source.Nickname, source.NamePronunciation, source.IsDeleted, null);

        /// <summary>
        /// Only the fields listed here reach the V2 player; any other V1 field is dropped by this
        /// conversion.
        /// </summary>
        public static PlayerInfoDtoV2 ExtractPlayer(this PlayerInfoDto source, Func<PlayerInfoDto, Id> extractId, Func<PlayerInfoDto, int> extractPno) => 
            new(extractId(source), extractPno(source), source.Name, source.Surname, source.InternationalName, source.InternationalSurname, source.Position, 
                source.ShirtNumber, source.IsCaptain, source.IsActive, source.Height, source.Classification, source.Gender, source.TvName, source.Dob, 
                source.Year, source.Nickname, source.NationalityCode, source.NationalityCodeIoc, source.Nationality, source.NamePronunciation, source.ScoreboardName, source.SportClass, null);
    }
}
