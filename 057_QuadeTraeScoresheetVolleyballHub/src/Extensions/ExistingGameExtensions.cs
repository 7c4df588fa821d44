/*
 * Sets each game's IsGameSupported flag from the configured version rules.
 */
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Extensions;

internal static class ExistingGameExtensions
{
    /// <summary>
    /// This is a lazy iterator, so nothing changes until the result is enumerated. Each yielded
    /// item is the same object with its flag set in place, and enumerating twice re-evaluates every
    /// flag.
    /// </summary>
    public static IEnumerable<ExistingGame> UpdateIsSupported(this IEnumerable<ExistingGame> existingGames, EnvironmentConfiguration configuration)
    {
        foreach(var e in existingGames)
        {
            e.IsGameSupported = configuration.IsGameVersionSupported(e.ApplicationVersion);
            yield return e;
        }
    }
}
