/*
 * Tracks which fixture is currently open by listening to the game manager's GameOpening event, and
 * exposes that id along with whether the data manager reports it as a remote game. The handler is
 * attached in the constructor and detached in Dispose, so the instance keeps receiving events
 * until it is disposed.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    public class ActiveFixtureProvider : IActiveFixtureProvider, IDisposable
    {
        private readonly GameManager gameManager;
        private readonly IGameDataManager gameDataManager;
        /// <summary>
        /// Stays null until the first GameOpening event, so FixtureId and GetActiveFixtureId both
        /// return null before any game has opened.
        /// </summary>
        private string activeFixtureId;

        public ActiveFixtureProvider(GameManager gameManager, IGameDataManager gameDataManager)
        {
            this.gameManager = gameManager;
            this.gameDataManager = gameDataManager;
            this.activeFixtureId = null;

            gameManager.GameOpening += GameManagerOnGameOpening;
        }

        private void GameManagerOnGameOpening(object sender, string fixtureId)
        {
            activeFixtureId = fixtureId;
            // Recomputed on every opening, so IsRemote describes the most recently opened fixture.
            IsRemote = gameDataManager.IsRemoteGame(fixtureId);
        }

        public string FixtureId => activeFixtureId;

        public bool IsRemote { get; private set; }

        public string GetActiveFixtureId()
        {
            return activeFixtureId;
        }

        public void Dispose()
        {
            gameManager.GameOpening -= GameManagerOnGameOpening;
        }
    }
}
