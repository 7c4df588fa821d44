/*
 * Turns the fouls in a fighting foul into net extra free throws. Each fighter's foul type is
 * matched against the ruleset's fighting foul penalties and each team's awarded throws are summed.
 * Only the difference is returned, on one side of the tuple.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FightingFoul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Rulesets;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Calculators;

/// <summary>
/// Calculates extra free throws based on fighting fouls penalties
/// </summary>
public static class FightingFreeThrowsCountSuggestionCalculator
{
    /// <summary>
    /// Calculates extra free throws based on fighting fouls penalties
    /// </summary>
    /// <param name="fightingFoul"></param>
    /// <param name="rules"></param>
    /// <returns></returns>
    public static (int ExtraFreeThrows, int Team2ExtraFreeThrows) Calculate(FightingFoulViewModel fightingFoul, IGameRuleset rules)
    {
        var team1FighterFoulSubtypes = fightingFoul.Team1Fighters.Select(x => x.FoulType).ToArray();
        var team2FighterFoulSubtypes = fightingFoul.Team2Fighters.Select(x => x.FoulType).ToArray();

        var foulFreeThrowRules = rules.FightingFoul.PenaltiesConfiguration;

        // Each fighter adds the FreeThrowsAwarded of the first penalty rule whose type maps to
        // that foul subtype, or 0 if none maps; repeated foul types each count again.
        var team1FreeThrows = team1FighterFoulSubtypes
            .Sum(x => foulFreeThrowRules.Value.FirstOrDefault(r => r.Type.ToActionSubtype().ToHubFoulSubtype() == x)?.FreeThrowsAwarded ?? 0);

        var team2FreeThrows = team2FighterFoulSubtypes
            .Sum(x => foulFreeThrowRules.Value.FirstOrDefault(r => r.Type.ToActionSubtype().ToHubFoulSubtype() == x)?.FreeThrowsAwarded ?? 0);

        // With team 1 at 2 and team 2 at 5 this gives 3 and the second element 0; when the totals
        // are equal both elements are 0.
        var extraFreeThrows = team2FreeThrows > team1FreeThrows 
                                  ? team2FreeThrows - team1FreeThrows 
                                  : 0;

        var team2ExtraFreeThrows = team2FreeThrows > team1FreeThrows 
                                       ? 0
                                       : team1FreeThrows - team2FreeThrows;

        return (extraFreeThrows, team2ExtraFreeThrows);
    }
}
