/*
 * Looks up V2 setup data for a game, either by a fixture id string or from a LocalGame.
 */
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;

public interface ISetupDataProvider
{
    GameSetup Get(string fixtureId);

    GameSetup Get(LiveStats.LocalStorage.LocalGames.LocalGame localGame);
}
