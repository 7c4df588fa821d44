/*
 * Marks each listed game as supported or not, lazily, while the caller enumerates the sequence.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;


namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class ExistingGameViewModelExtensions
    {
        public static IEnumerable<ExistingGameViewModel> UpdateIsSupported(this IEnumerable<ExistingGameViewModel> existingGames, EnvironmentConfiguration configuration)
        {
            foreach (var existingGameViewModel in existingGames)
            {
                // A game with no recorded version, or one whose version contains "localbuild"
                // (case-sensitive), counts as supported without asking the configuration. The flag
                // is set on the same object that is yielded, so nothing changes until the result
                // is enumerated.
                existingGameViewModel.IsGameSupported = existingGameViewModel.ApplicationVersion == null
                                                 || existingGameViewModel.ApplicationVersion.Contains("localbuild")
                                                 || configuration.IsGameVersionSupported(existingGameViewModel.ApplicationVersion);
                yield return existingGameViewModel;
            }
        }
    }
}
