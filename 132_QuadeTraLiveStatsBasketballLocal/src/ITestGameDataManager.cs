/*
 * Contract for a test game service; only creation and the fixture check take a fixture id, while
 * getting and deleting take none.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;

namespace QuadeTra.LiveStats.Basketball.LocalStorage;

public interface ITestGameDataManager
{
    TestGameDataManager.TestGame GetTestGame();
    bool IsTestGame(string fixtureId);
    void DeleteTestGame();
    string CreateTestGame(string fromFixtureId, LocalGame gameMetadata, ReportsSettings gamePrintSetting);
}
