/*
 * Translates a prematch league into the local League model. Every step is null-conditional, so a
 * null DTO still produces a League with an empty Id and all other fields null.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class LeagueTranslator
{
    public static League Translate(this LeagueDto leagueDto)
    {
        return new League
               {
                   Id = leagueDto?.Id.Translate() ?? new Id(),
                   LeagueName = leagueDto?.Name,
                   LeagueNameInternational = leagueDto?.InternationalName,
                   GeographicRegion = leagueDto?.GeographicRegion.TranslateGeographicRegion(),
                   CountryCode = leagueDto?.Country?.Code,
                   CountryCodeIoc = leagueDto?.Country?.InternationalOlympicCommitteeCode,
                   Country = leagueDto?.Country?.Name,

                   Logo = leagueDto?.Logo.TranslateImage(),
                   LeagueAbbrev = leagueDto?.ShortLeagueCode,
                   LeagueAbbrevInternational = leagueDto?.InternationalShortLeagueCode,
               };
    }

    private static GeographicRegion? TranslateGeographicRegion(this string region)
    {
        // Upper-casing makes matching case-insensitive, so "national" gives National. Unknown text
        // or null falls to the default branch and gives a null region.
        var geoRegion = region?.ToUpperInvariant();

        switch(geoRegion)
        {
            case "LOCAL":
                // "LOCAL" maps to the member named Local; keep this pairing when renaming either
                // side.
                return LocalStorage.Models.V2.GeographicRegion.Local;
            case "STATE":
                return LocalStorage.Models.V2.GeographicRegion.State;
            case "NATIONAL":
                return LocalStorage.Models.V2.GeographicRegion.National;
            case "INTERNATIONAL":
                return LocalStorage.Models.V2.GeographicRegion.International;
            default:
                return default;
        }
    }
}
