/*
 * Converts prematch competitor DTOs into local storage Team models. TranslateTeam picks one
 * competitor by index, then maps that competitor's team details, staff and roster field by field.
 * Absent arrays become empty arrays, and absent team data becomes details with a default Id and
 * null fields, so an in-range index always yields a Team. Strings for gender, staff role and
 * enrollment year are matched to enums, with unknown values left null; statistics and starter
 * flags are left unset.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class TeamTranslator
{
    public static Team? TranslateTeam(this CompetitorDto[] competitor, int index)
    {
        // An out-of-range index returns null instead of throwing; for example, a two-element array
        // accepts only 0 and 1.
        if (index < 0 || competitor.Length <= index)
        {
            return null;
        }
        return competitor[index].Translate();
    }

    private static Team Translate(this CompetitorDto competitor)
    {
        return new Team
        {
            Details = competitor.Team.Translate(),
            Staff = competitor.StaffMembers.Translate(),
            Players = competitor.Roster.Translate(),
            CompetitionStatistics = null,
            ConferenceStatistics = null,
        };
    }

    /// <summary>
    /// Every field is null-conditional on team, so a missing team yields details whose Id is a new
    /// Id() and whose other fields are null.
    /// </summary>
    private static TeamDetails Translate(this TeamDto? team) => new()
    {
        Id = team?.Id.Translate() ?? new Id(),
        TeamName = team?.Name,
        TeamNickname = team?.ShortName,
        TeamCode = team?.ShortTeamCode,
        TeamNameInternational = team?.InternationalName,
        TeamNicknameInternational = team?.InternationalShortName,
        TeamCodeInternational = team?.InternationalShortTeamCode,
        Country = team?.Country?.Name,
        CountryCode = team?.Country?.Code,
        CountryCodeIoc = team?.Country?.InternationalOlympicCommitteeCode,
        InternationalReference = team?.InternationalReference,
        Website = team?.Website,
        IsExhibition = team?.IsExhibition,
        Logo = team?.Logo is { } logo ? logo.TranslateImage() : null
    };

    private static Staff[] Translate(this StaffMemberDto[]? staffMembers)
    {
        // A null staff list yields an empty array, so the Staff property is never null.
        if (ReferenceEquals(staffMembers, null))
        {
            return [];
        }

        // One Staff per DTO, in input order; SubStaffType is always null.
        return staffMembers.Select(staff => new Staff
        {
            Id = staff.Id.Translate(),
            FirstName = staff.FirstName,
            FamilyName = staff.LastName,
            InternationalFirstName = staff.InternationalFirstName,
            InternationalFamilyName = staff.InternationalLastName,
            NickName = staff.Nickname,
            TvName = staff.TvName,
            NamePronunciation = staff.NamePronunciation,
            Nationality = staff.Nationality?.Name,
            NationalityCode = staff.Nationality?.Code,
            NationalityCodeIoc = staff.Nationality?.InternationalOlympicCommitteeCode,
            StaffOrder = staff.Order,
            ShirtNumber = staff.ShirtNumber,
            StaffType = staff.Role.ToTeamStaffType(),
            DateOfBirth = staff.DateOfBirth,
            Gender = staff.Gender,
            SubStaffType = null,
            License = staff.License,
        }).ToArray();
    }
    
    private static Player[] Translate(this PlayerDto[]? roster)
    {
        // A null roster gives an empty array, matching the staff handling.
        if (roster == null)
        {
            return [];
        }

        // One Player per DTO, in input order; Statistics and IsStarter are always left null.
        return roster.Select(player => new Player
        {
            Id = player.Id.Translate(),
            FirstName = player.FirstName,
            FamilyName = player.LastName,
            InternationalFirstName = player.InternationalFirstName,
            InternationalFamilyName = player.InternationalLastName,
            NickName = player.Nickname,
            TvName = player.TvName,
            NamePronunciation = player.NamePronunciation,
            Nationality = player.Nationality?.Name,
            NationalityCode = player.Nationality?.Code,
            NationalityCodeIoc = player.Nationality?.InternationalOlympicCommitteeCode,

            DateOfBirth = player.DateOfBirth?.ToDateTime(TimeOnly.MinValue),
            Gender = player.Gender.TranslateGender(),

            PlayingPosition = player.Position,
            ShirtNumber = player.ShirtNumber,
            HomeShirtNumber = player.HomeShirtNumber,
            AwayShirtNumber = player.AwayShirtNumber,
            Height = player.Height,
            SportClass = player.SportClass,
            ScoreboardName = player.ScoreboardName,
            Website = player.Website,
            InternationalReference = player.InternationalReference,

            Photo = player.Photo.TranslateImage(),
            Details = player.CustomValues.TranslateDetails(),
            Statistics = null,
            IsStarter = null,
            IsCaptain = player.IsCaptain,
            Pno = player.Pno,
            License = player.License,
        }).ToArray();
    }

    /// <summary>
    /// Unlike the other lookups this match is case-sensitive, and both "AssistantCoach" and
    /// "Assistant Coach" map to the same type. "Team" maps to Team.
    /// </summary>
    private static StaffType? ToTeamStaffType(this string? role) =>
        role switch
        {
            "Captain" => StaffType.Captain,
            "ViceCaptain" => StaffType.ViceCaptain,
            "HeadCoach" => StaffType.HeadCoach,
            "AssistantCoach" => StaffType.AssistantCoach,
            "Team" => StaffType.Team,
            "MedicalStaff" => StaffType.MedicalStaff,
            "Assistant Coach" => StaffType.AssistantCoach,
            "Coach" => StaffType.Coach,
            _ => null,
        };

    /// <summary>
    /// Case-insensitive through ToUpperInvariant, so "male" and "Male" both give Male; null or
    /// other strings give null.
    /// </summary>
    private static Gender? TranslateGender(this string? gender) =>
        gender?.ToUpperInvariant() switch
        {
            "MALE" => Gender.Male,
            "FEMALE" => Gender.Female,
            "UNKNOWN" => Gender.Unknown,
            _ => null,
        };
    
    /// <summary>
    /// Always returns a PlayerDetails object despite the nullable return type. PlayerYear is
    /// matched case-insensitively, so "junior" gives Junior, and it is null when custom values or
    /// the enrollment group are missing or unrecognized.
    /// </summary>
    private static PlayerDetails? TranslateDetails(this PlayerCustomValuesDto? customValuesDto)
    {
        return new PlayerDetails
        {
            PlayerYear = customValuesDto?.EnrollmentAgeGroup?.ToUpperInvariant() switch
            {
                "FRESHMAN" => PlayerEnrollmentYear.Freshman,
                "SOPHOMORE" => PlayerEnrollmentYear.Sophomore,
                "JUNIOR" => PlayerEnrollmentYear.Junior,
                "SENIOR" => PlayerEnrollmentYear.Senior,
                _ => null,
            },
        };
    }
}
