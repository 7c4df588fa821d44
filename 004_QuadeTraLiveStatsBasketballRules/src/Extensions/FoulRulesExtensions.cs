/*
 * Inverts a subtype-to-notation map, collecting every foul subtype that shares the given notation.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Extensions;

public static class FoulRulesExtensions
{
    /// <summary>
    /// Returns an empty array when no entry matches, and keeps the dictionary's enumeration order.
    /// </summary>
    public static FoulSubtype[] GetFoulSubtypesByNotation(
        this Dictionary<FoulSubtype, FoulNotation> notations,
        FoulNotation notation) =>
            notations
                .Where(x => x.Value == notation)
                .Select(x => x.Key)
                .ToArray();
}
