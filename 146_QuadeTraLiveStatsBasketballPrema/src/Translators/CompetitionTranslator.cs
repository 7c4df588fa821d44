/*
 * Translates a prematch competition into the local Competition model. Free-text gender, age group
 * and standard strings are matched to enums without regard to case, and any unknown value becomes
 * null.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class CompetitionTranslator
{
    public static Competition Translate(this CompetitionDto competitionDto)
    {
        if(competitionDto == null)
        {
            // A null DTO yields an empty Competition rather than null, so callers never receive
            // null from this method.
            return new Competition();
        }
        
        return new Competition
               {
                   Id = IdTranslator.Translate(competitionDto.Id),
                   CompetitionName = competitionDto.Name,
                   CompetitionAbbrev = competitionDto.Abbreviation,
                   CompetitionNameInternational = competitionDto.InternationalName,
                   CompetitionAbbrevInternational = competitionDto.InternationalAbbreviation,
                   Standard = TranslateStandard(competitionDto.Standard),
                   Twitter = competitionDto.Twitter,
                   Gender = TranslateGender(competitionDto.Gender),
                   Year = competitionDto.Year,
                   AgeGroup = TranslateAgeGroup(competitionDto.AgeGroup),
                   Images = competitionDto.Images == null ? null : ImageTranslator.TranslateImageInfo(competitionDto.Images)
               };
    }
    
    private static CompetitionGender? TranslateGender(this string gender)
    {
        // Upper-casing with the invariant culture makes matching case-insensitive, so "female" and
        // "Female" both give Female. A null input stays null and falls to the default branch.
        var competitionGender = gender?.ToUpperInvariant();
        switch(competitionGender)
        {
            case "MALE":
                return CompetitionGender.Male;
            case "FEMALE":
                return CompetitionGender.Female;
            case "MIXED":
                return CompetitionGender.Mixed;
            default:
                // default of a nullable enum is null, so unknown text such as "Women" gives no
                // gender rather than the enum's first member.
                return default;
        }
    }
    
    private static AgeGroup? TranslateAgeGroup(this string ageGroup)
    {
        // Follows the same pattern as gender: "masters" gives Masters, and anything unlisted or
        // null gives null.
        var competitionAgeGroup = ageGroup?.ToUpperInvariant();
        switch(competitionAgeGroup)
        {
            case "JUNIOR":
                return AgeGroup.Junior;
            case "SENIOR":
                return AgeGroup.Senior;
            case "MASTERS":
                return AgeGroup.Masters;
            default:
                return default;
        }
    }
    
    /// <summary>
    /// Values keep their underscores, so "grass_roots" matches GrassRoots while "grass roots" gives
    /// null.
    /// </summary>
    private static CompetitionStandard? TranslateStandard(this string standard)
    {
        var competitionStandard = standard?.ToUpperInvariant();
        switch(competitionStandard)
        {
            case "GRASS_ROOTS":
                return CompetitionStandard.GrassRoots;
            case "OLYMPICS":
                return CompetitionStandard.Olympics;
            case "WORLD_CHAMPIONSHIPS":
                return CompetitionStandard.WorldChampionships;
            case "ZONE_CHAMPIONSHIPS":
                return CompetitionStandard.ZoneChampionships;
            case "NONCONTINENTAL_CHAMPIONSHIPS":
                return CompetitionStandard.NoncontinentalChampionships;
            case "FRIENDLIES":
                return CompetitionStandard.Friendlies;
            case "INTERNATIONAL":
                return CompetitionStandard.International;
            case "REGION":
                return CompetitionStandard.Region;
            case "ELITE":
                return CompetitionStandard.Elite;
            case "TIER2":
                return CompetitionStandard.Tier2;
            case "TIER3":
                return CompetitionStandard.Tier3;
            default:
                return default;
        }
    }
}
