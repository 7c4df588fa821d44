/*
 * Converts official DTOs into Staff records and maps each official's role string onto a StaffType.
 * The conversion uses yield, so it is deferred: nothing runs until the result is enumerated, and
 * each enumeration builds new Staff objects. Unknown roles leave StaffType null instead of
 * failing.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class OfficialTranslator
{
    public static IEnumerable<Staff> Translate(this IEnumerable<OfficialDto> officials)
    {
        foreach (var official in officials)
        {
            // The IOC-style code falls back in order: SportCountry IOC code, then SportCountry
            // Code, then Nationality IOC code. For example, a SportCountry with no IOC code but a
            // Code uses that Code, even when Nationality has an IOC code. SubStaffType is always
            // null.
            yield return new Staff
            {
                Id = IdTranslator.Translate(official.Id),
                FirstName = official.FirstName,
                FamilyName = official.LastName,
                InternationalFirstName = official.InternationalFirstName,
                InternationalFamilyName = official.InternationalLastName,
                NickName = official.Nickname,
                TvName = official.TvName,
                NamePronunciation = official.NamePronunciation,
                Nationality = official.Nationality?.Name,
                NationalityCode = official.Nationality?.Code,
                NationalityCodeIoc = official.SportCountry?.InternationalOlympicCommitteeCode ?? official.SportCountry?.Code ?? official.Nationality?.InternationalOlympicCommitteeCode,
                StaffOrder = official.Order,
                DateOfBirth = official.DateOfBirth,
                Gender = official.Gender,
                ShirtNumber = official.ShirtNumber,
                StaffType = ToOfficialStaffType(official.Role),
                SubStaffType = null
            };
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. Crew chief and assistant scorekeeper are accepted in
    /// both the joined and the spaced spelling. Any other text, such as "referee" in lower case, or
    /// a null role, falls through to null.
    /// </summary>
    private static StaffType? ToOfficialStaffType(this string role) =>
        role switch
        {
            "CrewChief"                => StaffType.CrewChief,
            "Referee"                  => StaffType.Referee,
            "AssistantReferee"         => StaffType.AssistantReferee,
            "Commissioner"             => StaffType.Commissioner,
            "TechnicalDelegate"        => StaffType.TechnicalDelegate,
            "ReserveReferee"           => StaffType.ReserveReferee,
            "ReserveAssistantReferee"  => StaffType.ReserveAssistantReferee,
            "MatchOfficial"            => StaffType.MatchOfficial,
            "Statistician"             => StaffType.Statistician,
            "AssistantScorekeeper"     => StaffType.AssistantScorekeeper,
            "Crew Chief"               => StaffType.CrewChief,
            "Shot Clock Operator"      => StaffType.ShotClockOperator,
            "Assistant Scorekeeper"    => StaffType.AssistantScorekeeper,
            "Umpire 1"                 => StaffType.Umpire1,
            "Umpire 2"                 => StaffType.Umpire2,
            "Umpire"                   => StaffType.Umpire,
            "Scorekeeper"              => StaffType.Scorekeeper,
            "Timekeeper"               => StaffType.Timekeeper,
            _                          => null
        };
}
