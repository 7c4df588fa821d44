/*
 * Reads a fixture's stored LocalData sport data and converts its foul types to the ruleset's
 * FoulTypesVersion, returning null when no such data exists.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;
using FoulTypesVersion = QuadeTra.LiveStats.Basketball.Rulesets.Services.FoulTypesVersion;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public sealed class FoulTypesProvider : IFoulTypesProvider
    {
        private readonly IGameDataManager _gameDataManager;

        public FoulTypesProvider(IGameDataManager gameDataManager)
        {
            _gameDataManager = gameDataManager;
        }

        public FoulTypesVersion? GetFoulTypes(string fixtureId)
        {
            var game = _gameDataManager.GetGame(fixtureId).GetSportData<LocalData>();
            // The null-conditional gives null only when the sport data is missing; otherwise
            // FoulTypes goes to the conversion as is.
            return game?.FoulTypes.ToRulesetFoulTypesVersion();
        }
    }
}
