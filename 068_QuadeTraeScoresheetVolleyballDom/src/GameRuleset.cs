/*
 * Static league and ruleset shared by all code in the process, so assigning either one changes it
 * for every reader.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

public static class GameRuleset
{
    public static VolleyballLeague League { get; set; }
    public static Ruleset Ruleset { get; set; }
}
