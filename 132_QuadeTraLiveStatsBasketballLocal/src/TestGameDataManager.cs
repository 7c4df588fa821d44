/*
 * Keeps at most one test game in memory: a copy of a fixture under a freshly generated GUID id,
 * with its own game metadata and print settings. Creating a test game discards any current one,
 * and IsTestGame compares against the held game's id, so the previous test id stops matching at
 * once. The repository decorators ask this manager on each call to redirect the test id.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using ReportsSettings = QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Synchronization.Time;
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public sealed class TestGameDataManager : ITestGameDataManager
    {
        private TestGame _testGame;

        public TestGame GetTestGame()
        {
            return _testGame;
        }

        public bool IsTestGame(string fixtureId)
        {
            // With no test game held the left side is null, so only a null fixture id would match.
            return _testGame?.FixtureId == fixtureId;
        }

        public void DeleteTestGame()
        {
            _testGame = null;
        }

        public string CreateTestGame(string fromFixtureId, LocalGame gameMetadata, ReportsSettings.ReportsSettings gamePrintSetting)
        {
            if (_testGame != null)
            {
                DeleteTestGame();
            }

            var newFixtureId = Guid.NewGuid().ToString();
            if (gameMetadata != null)
            {
                // The LocalGame passed in is changed in place and kept, so the caller's object now
                // carries the test id and the Manual kind.
                gameMetadata.FixtureId = newFixtureId;
                gameMetadata.GameKind = GameKind.Manual;
                gameMetadata.LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow();
            }
            else
            {
                // Without source metadata, StreamKey is set to the source fixture id, whereas
                // copied metadata keeps its own StreamKey.
                gameMetadata = new LocalGame
                {
                    FixtureId = newFixtureId, 
                    StreamKey = fromFixtureId,
                    GameKind = GameKind.Manual,
                    LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow()
                };
            }

            _testGame = new TestGame(fromFixtureId, newFixtureId, gameMetadata, gamePrintSetting);
            return _testGame.FixtureId;
        }

        public class TestGame
        {
            public string FixtureId { get; }
            public string OriginalFixtureId { get; }
            public LocalGame GameMetadata { get; set; }
            public ReportsSettings.ReportsSettings GamePrintSettings { get; set; }

            public TestGame(string originalFixtureId, string newFixtureId, LocalGame gameMetadata, ReportsSettings.ReportsSettings gamePrintSettings)
            {
                OriginalFixtureId = originalFixtureId;
                FixtureId = newFixtureId;
                GameMetadata = gameMetadata;
                GamePrintSettings = gamePrintSettings ?? new ReportsSettings.ReportsSettings();
            }
        }
    }
}
