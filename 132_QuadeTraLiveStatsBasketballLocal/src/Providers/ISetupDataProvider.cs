/*
 * Returns a GameSetup for a game, given either its fixture id or a LocalGame.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Providers;

public interface ISetupDataProvider
{
    GameSetup Get(string fixtureId);
    GameSetup Get(LocalGame localGame);
}
