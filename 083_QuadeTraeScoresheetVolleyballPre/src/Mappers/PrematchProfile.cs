/*
 * Builds the AutoMapper configuration that turns a volleyball prematch FixtureDto from the
 * LiveStats contracts into the locally stored GameSetup and everything nested in it. The
 * FixtureDto to GameSetup map is the entry point. Its members are filled by the other maps
 * declared here, which AutoMapper picks by source and destination type, so each nested DTO type
 * needs its own CreateMap. Localized texts are split into Local and International parts through
 * ForPath, with missing strings written as empty strings. Three private switch helpers turn text
 * labels for gender, discipline and official role into enums, and only the discipline one throws
 * on unknown text.
 */
using System;
using AutoMapper;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using QuadeTra.eScoresheet.Volleyball.Prematch.Extensions;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball;
using QuadeTra.LiveStats.Core;
using IdDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.IdDto;
using CountryDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.CountryDto;
using CompetitionDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.CompetitionDto;
using VenueDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.VenueDto;
using LeagueDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.LeagueDto;
using OfficialDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.OfficialDto;
using CompetitorDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.CompetitorDto;
using StaffMemberDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.StaffMemberDto;
using TeamMemberType = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.TeamMemberType;
using TeamStatisticsDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.TeamStatisticsDto;
using PlayerDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.PlayerDto;
using SetupDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball.SetupDto;
using FixtureDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball.FixtureDto;

namespace QuadeTra.eScoresheet.Volleyball.Prematch.Mappers;

/// <summary>Represents mapping configuration.</summary>
public sealed class PrematchProfile : Profile
{
    /// <summary>Initializes new instance of the <see cref="PrematchProfile"/> class.</summary>
    public PrematchProfile()
    {
        // Plain identifier map with no overrides, so AutoMapper pairs IdDto and Id members by
        // matching names.
        CreateMap<IdDto, Id>();
            
        // Entry map: each member whose type differs between FixtureDto and GameSetup is handed on
        // to the matching map below, for example Match to the MatchDto map and Officials item by
        // item to the OfficialDto map.
        CreateMap<FixtureDto, GameSetup>()
            .ForMember(d => d.Match, x => x.MapFrom(s => s.Match))
            .ForMember(d => d.Competition, x => x.MapFrom(s => s.Competition))
            .ForMember(d => d.TeamOne, x =>
            {
                // PreCondition runs before the source value is resolved, so when no first team is
                // present GetTeamOne is not called and TeamOne keeps whatever the destination
                // already holds.
                x.PreCondition(dto => dto.Competitors.IsTeamOneExists());
                x.MapFrom(s => s.Competitors.GetTeamOne());
            })
            .ForMember(d => d.TeamTwo, x =>
            {
                // Same guard for the second competitor; without it, a fixture with only one team
                // would still try to resolve GetTeamTwo.
                x.PreCondition(dto => dto.Competitors.IsTeamTwoExists());
                x.MapFrom(s => s.Competitors.GetTeamTwo());
            })
            .ForMember(d => d.Venue, x => x.MapFrom(s => s.Venue))
            .ForMember(d => d.League, x => x.MapFrom(s => s.League))
            .ForMember(d => d.Officials, x => x.MapFrom(s => s.Officials))
            .ForMember(d => d.Discipline, x =>
            {
                // Setup is checked before MapDiscipline runs, so a fixture without setup leaves
                // Discipline unset instead of reaching the throwing default branch of
                // MapDiscipline.
                x.PreCondition(s => s.Setup is not null);
                x.MapFrom(s => MapDiscipline(s.Setup.Discipline));
            })
            .ForMember(d => d.Rules, x => x.MapFrom(s => s.Setup))
            ;

        // Rules takes only the set, substitution, golden-set and point values from SetupDto. The
        // court-switch and timeout members are marked Ignore, which also keeps AutoMapper's
        // configuration validation from reporting them as unmapped. Those values keep whatever
        // defaults Rules has.
        CreateMap<SetupDto, Rules>()
            .ForMember(d => d.NumberOfSets, x => x.MapFrom(s => s.Sets))
            .ForMember(d => d.SubstitutionsAllowedPerSet, x => x.MapFrom(s => s.SubstitutionsAllowedPerSet))
            .ForMember(d => d.UseGoldenSet, x => x.MapFrom(s => s.UseGoldenSet))
            .ForMember(d => d.PointsToWinTiebreak, x => x.MapFrom(s => s.PointsTieBreak))
            .ForMember(d => d.PointsToWinSet, x => x.MapFrom(s => s.PointsToWinSet))
            .ForMember(d => d.PointsForCourtSwitch, x => x.Ignore())
            .ForMember(d => d.PointsForCourtSwitchOnTiebreak, x => x.Ignore())
            .ForMember(d => d.TimeoutsAllowedPerSet, x => x.Ignore());
            
        // Renames the start time fields to ScheduledTime and ScheduledTimeUtc. The UTC value is
        // passed through ToUtcKind first, and the flag and name fields are copied one to one.
        CreateMap<MatchDto, Match>()
            .ForMember(d => d.Id, x => x.MapFrom(s => s.Id))
            .ForMember(d => d.ScheduledTime, x => x.MapFrom(s => s.StartTime))
            .ForMember(d => d.ScheduledTimeUtc, x => x.MapFrom(s => s.StartTimeUtc.ToUtcKind()))
            .ForMember(d => d.AtNeutralVenue, x => x.MapFrom(s => s.IsAtNeutralVenue))
            .ForMember(d => d.InConference, x => x.MapFrom(s => s.IsConferenceGame))
            .ForMember(d => d.Name, x => x.MapFrom(s => s.Name))
            .ForMember(d => d.PhaseName, x => x.MapFrom(s => s.PhaseName))
            .ForMember(d => d.Number, x => x.MapFrom(s => s.Number));
            
        // Each localized text goes into the nested Local or International part through ForPath,
        // and a null source becomes an empty string. Gender text is turned into the nullable enum
        // by MapGender.
        CreateMap<CompetitionDto, Competition>()
            .ForMember(d => d.CompetitionId, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.Name ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalName ?? string.Empty))
            .ForPath(d => d.Abbreviation.Local, x => x.MapFrom(s => s.Abbreviation ?? string.Empty))
            .ForPath(d => d.Abbreviation.International, x => x.MapFrom(s => s.InternationalAbbreviation ?? string.Empty))
            .ForMember(d => d.Gender, x => x.MapFrom(s => MapGender(s.Gender)));
            
        // Same Local and International split as the competition map, applied to name, venue code
        // and nickname. SubVenueName becomes Court, and Country goes through the CountryDto map.
        CreateMap<VenueDto, Venue>()
            .ForMember(d => d.Id, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.Name ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalName ?? string.Empty))
            .ForMember(d => d.City, x => x.MapFrom(s => s.City))
            .ForPath(d => d.Code.Local, x => x.MapFrom(s => s.VenueCode ?? string.Empty))
            .ForPath(d => d.Code.International, x => x.MapFrom(s => s.InternationalVenueCode ?? string.Empty))
            .ForMember(d => d.Country, x => x.MapFrom(s => s.Country))
            .ForPath(d => d.NickName.Local, x => x.MapFrom(s => s.Nickname ?? string.Empty))
            .ForPath(d => d.NickName.International, x => x.MapFrom(s => s.InternationalNickname ?? string.Empty))
            .ForMember(d => d.Court, x => x.MapFrom(s => s.SubVenueName));
            
        // Officials get first and last names split into Local and International parts, and their
        // Role text is turned into an OfficialType by MapOfficialType. Nationality is mapped both
        // as a whole object and as two flat code fields.
        CreateMap<OfficialDto, Official>()
            .ForMember(d => d.Id, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.FirstName ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalFirstName ?? string.Empty))
            .ForPath(d => d.Surname.Local, x => x.MapFrom(s => s.LastName ?? string.Empty))
            .ForPath(d => d.Surname.International, x => x.MapFrom(s => s.InternationalLastName ?? string.Empty))
            .ForMember(d => d.Nationality, x => x.MapFrom(s => s.Nationality))
            .ForMember(d => d.NationalityCode, x =>
            {
                // The flat code fields read through Nationality, so both are skipped when it is
                // null, leaving NationalityCode and NationalityCodeIoc unset.
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.Code);
            })
            .ForMember(d => d.NationalityCodeIoc, x =>
            {
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.InternationalOlympicCommitteeCode);
            })
            .ForMember(d => d.ShirtNumber, x => x.MapFrom(s => s.ShirtNumber))
            .ForMember(d => d.TvName, x => x.MapFrom(s => s.TvName))
            .ForMember(d => d.OfficialType, x => x.MapFrom(s => MapOfficialType(s.Role)))
            .ForMember(d => d.DateOfBirth, x => x.MapFrom(s => s.DateOfBirth.ToDateTime()));

        // League abbreviations come from the short league codes, not from a field named
        // abbreviation, and nulls become empty strings.
        CreateMap<LeagueDto, League>()
            .ForMember(d => d.LeagueId, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.Name ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalName ?? string.Empty))
            .ForPath(d => d.Abbreviation.Local, x => x.MapFrom(s => s.ShortLeagueCode ?? string.Empty))
            .ForPath(d => d.Abbreviation.International, x => x.MapFrom(s => s.InternationalShortLeagueCode ?? string.Empty));

        // NationalityDto and CountryDto both map to Country with the same three field renames, so
        // nationalities and venue or team countries share one destination type.
        CreateMap<NationalityDto, Country>()
            .ForMember(d => d.IocCode, x => x.MapFrom(s => s.InternationalOlympicCommitteeCode))
            .ForMember(d => d.TwoLetterCode, x => x.MapFrom(s => s.Code))
            .ForMember(d => d.Name, x => x.MapFrom(s => s.Name));

        // Mirror of the nationality map for CountryDto.
        CreateMap<CountryDto, Country>()
            .ForMember(d => d.IocCode, x => x.MapFrom(s => s.InternationalOlympicCommitteeCode))
            .ForMember(d => d.TwoLetterCode, x => x.MapFrom(s => s.Code))
            .ForMember(d => d.Name, x => x.MapFrom(s => s.Name));

        // A competitor carries its team details under Team and its people under StaffMembers and
        // Roster. Team fields use Condition, which AutoMapper checks after the source value is
        // resolved, unlike the PreCondition guards elsewhere in this profile.
        CreateMap<CompetitorDto, Team>()
            .ForMember(d => d.Id, x =>
            {
                // When Team is null, Id is not written.
                x.Condition(s => s.Team is not null);
                x.MapFrom(s => s.Team.Id);
            })
            .ForPath(d => d.Name.Local, x =>
            {
                // The six name and code paths are gated on Source rather than on Team, and each
                // falls back to an empty string when the team text is null.
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.Name ?? string.Empty);
            })
            .ForPath(d => d.Name.International, x =>
            {
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.InternationalName ?? string.Empty);
            })
            .ForPath(d => d.ShortName.Local, x =>
            {
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.ShortName ?? string.Empty);
            })
            .ForPath(d => d.ShortName.International, x =>
            {
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.InternationalShortName ?? string.Empty);
            })
            .ForPath(d => d.ShortCode.Local, x =>
            {
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.ShortTeamCode ?? string.Empty);
            })
            .ForPath(d => d.ShortCode.International, x =>
            {
                x.Condition(s => s.Source is not null);
                x.MapFrom(s => s.Team.InternationalShortTeamCode ?? string.Empty);
            })
            .ForMember(d => d.Country, x =>
            {
                // Country, IsHomeCompetitor and IsExhibition are written only when Team is
                // present.
                x.Condition(s => s.Team is not null);
                x.MapFrom(s => s.Team.Country);
            })
            .ForMember(d => d.IsHomeCompetitor, x =>
            {
                x.Condition(s => s.Team is not null);
                x.MapFrom(s => s.Team.IsHomeCompetitor);
            })
            .ForMember(d => d.IsExhibition, x =>
            {
                x.Condition(s => s.Team is not null);
                x.MapFrom(s => s.Team.IsExhibition);
            })
            .ForMember(d => d.Members, x => x.MapFrom(s => s.StaffMembers))
            .ForMember(d => d.Players, x => x.MapFrom(s => s.Roster))
            .ForMember(d => d.CompetitionStatistics, x => x.Ignore())
            .ForMember(d => d.ConferenceStatistics, x => x.Ignore())
            .ForMember(d => d.Color, x => x.Ignore());
            
        // Only wins and losses are copied. Team statistics on Team itself are ignored in the
        // competitor map, so this map applies only where TeamStatisticsDto is mapped directly.
        CreateMap<TeamStatisticsDto, TeamStatistics>()
            .ForMember(d => d.Wins, x => x.MapFrom(s => s.Wins))
            .ForMember(d => d.Losses, x => x.MapFrom(s => s.Losses));
            
        // Staff members become TeamMember entries in Team.Members. MemberType is ignored, so it
        // keeps its default and any role must be set elsewhere.
        CreateMap<StaffMemberDto, TeamMember>()
            .ForMember(d => d.Id, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.FirstName ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalFirstName ?? string.Empty))
            .ForPath(d => d.Surname.Local, x => x.MapFrom(s => s.LastName ?? string.Empty))
            .ForPath(d => d.Surname.International, x => x.MapFrom(s => s.InternationalLastName ?? string.Empty))
            .ForMember(d => d.DateOfBirth, x => x.MapFrom(s => s.DateOfBirth.ToDateTime()))
            .ForMember(d => d.TvName, x => x.MapFrom(s => s.TvName))
            .ForMember(d => d.Nationality, x => x.MapFrom(s => s.Nationality))
            .ForMember(d => d.NationalityCode, x =>
            {
                // As with officials, both flat nationality codes are skipped when Nationality is
                // null.
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.Code);
            })
            .ForMember(d => d.NationalityCodeIoc, x =>
            {
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.InternationalOlympicCommitteeCode);
            })
            .ForMember(d => d.ShirtNumber, x => x.MapFrom(s => s.ShirtNumber))
            .ForMember(d => d.MemberType, x => x.Ignore());
            
        // Roster entries become Player objects with names, birth date, TV name, shirt number and
        // nationality. Position, grid, Pno, captain and starter members are ignored and keep their
        // defaults.
        CreateMap<PlayerDto, Player>()
            .ForMember(d => d.Id, x => x.MapFrom(s => s.Id))
            .ForPath(d => d.Name.Local, x => x.MapFrom(s => s.FirstName ?? string.Empty))
            .ForPath(d => d.Name.International, x => x.MapFrom(s => s.InternationalFirstName ?? string.Empty))
            .ForPath(d => d.Surname.Local, x => x.MapFrom(s => s.LastName ?? string.Empty))
            .ForPath(d => d.Surname.International, x => x.MapFrom(s => s.InternationalLastName ?? string.Empty))
            .ForMember(d => d.DateOfBirth, x => x.MapFrom(s => s.DateOfBirth.ToDateTime()))
            .ForMember(d => d.TvName, x => x.MapFrom(s => s.TvName))
            .ForMember(d => d.ShirtNumber, x => x.MapFrom(s => s.ShirtNumber))
            .ForMember(d => d.Nationality, x => x.MapFrom(s => s.Nationality))
            .ForMember(d => d.NationalityCode, x =>
            {
                // Guard for the player's flat nationality codes, the same as for staff and
                // officials.
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.Code);
            })
            .ForMember(d => d.NationalityCodeIoc, x =>
            {
                x.PreCondition(c => c.Nationality is not null);
                x.MapFrom(s => s.Nationality.InternationalOlympicCommitteeCode);
            })
            .ForMember(d => d.PlayingPosition, x => x.Ignore())
            .ForMember(d => d.PositionOnGrid, x => x.Ignore())
            .ForMember(d => d.Pno, x => x.Ignore())
            .ForMember(d => d.IsCaptain, x => x.Ignore())
            .ForMember(d => d.IsStarter, x => x.Ignore());
    }

    /// <summary>
    /// Matches the label exactly and case-sensitively: "Male" gives Gender.Male, but "male", null
    /// or any other text gives null, so Competition.Gender stays empty rather than failing.
    /// </summary>
    private static Gender? MapGender(string gender)
    {
        return gender switch
        {
            "Male" => Gender.Male,
            "Female" => Gender.Female,
            "Mixed" => Gender.Mixed,
            _ => null
        };
    }
        
    /// <summary>
    /// Unlike the other helpers, an unrecognized discipline is not absorbed. "Indoor Volleyball" or
    /// null falls to the default branch and throws ArgumentOutOfRangeException, which stops the
    /// whole FixtureDto mapping.
    /// </summary>
    private static Discipline MapDiscipline(string discipline)
    {
        // Plain "Volleyball" stands for the indoor game, while the beach and snow variants are
        // named in full.
        return discipline switch
        {
            "Beach Volleyball" => Discipline.Beach,
            "Snow Volleyball" => Discipline.Snow,
            "Volleyball" => Discipline.Indoor,
            _ => throw new ArgumentOutOfRangeException(nameof(discipline), discipline, "Wrong discipline in Prematch.")
        };
    }
        
    /// <summary>
    /// Turns a role label into an OfficialType, or null when the role has no match. For example
    /// "Line judge 3" gives ThirdLineJudge, while "line judge 3" in lower case gives null.
    /// </summary>
    private static OfficialType? MapOfficialType(string type)
    {
        // "Referee coach" and "Supervisor" are listed but return null just like unknown roles, so
        // these officials are still mapped with no OfficialType.
        return type switch
        {
            "1st Referee" => OfficialType.FirstReferee,
            "2nd Referee" => OfficialType.SecondReferee,
            "Challenge Referee" => OfficialType.Challenge,
            "Assistant scorer" => OfficialType.Assistant,
            "Scorer" => OfficialType.Scorer,
            "Line judge 1" => OfficialType.FirstLineJudge,
            "Line judge 2" => OfficialType.SecondLineJudge,
            "Line judge 3" => OfficialType.ThirdLineJudge,
            "Line judge 4" => OfficialType.FourthLineJudge,
            "Referee coach" => null,
            "Supervisor" => null,
            _ => null
        };
    }
}
