/*
 * Contract for creating and deleting test games, creating manual games, and fetching local games
 * by fixture id or archived state.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.LocalStorage;

public interface IGameDataManager
{
    string CreateTestGame(string fromFixtureId);
    bool IsTestGame(string fixtureId);
    bool IsRemoteGame(string fixtureId);
    string GetOriginalFixtureId(string fixtureId);
    void DeleteTestGame(string fixtureId);
    void CreateManualGame(string fixtureId);
    LocalGame[] GetArchivedGames();
    LocalGame[] GetNonArchivedGames();
    LocalGame GetGame(string fixtureId);
}
