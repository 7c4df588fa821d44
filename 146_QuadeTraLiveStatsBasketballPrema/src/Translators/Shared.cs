/*
 * Maps a match type string to MatchType case-insensitively, for example "preseason" to PreSeason;
 * null or unrecognized strings give null.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class Shared
{
    public static MatchType? TranslateMatchType(string? matchType)
    {
        return matchType?.ToUpperInvariant() switch
        {
            "PRESEASON" => MatchType.PreSeason,
            "REGULAR" => MatchType.Regular,
            "FINALS" => MatchType.Finals,
            _ => null,
        };
    }
}
