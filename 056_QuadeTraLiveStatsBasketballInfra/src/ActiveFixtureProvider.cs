/*
 * Tracks which fixture the game manager most recently opened. The constructor subscribes to
 * GameOpening, the handler records the fixture id and asks the game data manager whether that
 * fixture is remote, and Dispose unsubscribes. Until the first GameOpening event,
 * GetActiveFixtureId and FixtureId return null and IsRemote is false.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using System;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class ActiveFixtureProvider : IActiveFixtureProvider, IDisposable
    {
        private readonly GameManager _gameManager;
        private readonly IGameDataManager _gameDataManager;
        private string _activeFixtureId;

        public ActiveFixtureProvider(GameManager gameManager, IGameDataManager gameDataManager)
        {
            _gameManager = gameManager;
            _gameDataManager = gameDataManager;
            _activeFixtureId = null;

            gameManager.GameOpening += GameManagerOnGameOpening;
        }

        private void GameManagerOnGameOpening(object sender, string fixtureId)
        {
            _activeFixtureId = fixtureId;
            // IsRemote is refreshed on every opening, so it always describes the fixture id stored
            // on the line above.
            IsRemote = _gameDataManager.IsRemoteGame(fixtureId);
        }

        public string GetActiveFixtureId()
        {
            return _activeFixtureId;
        }

        public string FixtureId => GetActiveFixtureId();

        public bool IsRemote { get; private set; }

        public void Dispose()
        {
            _gameManager.GameOpening -= GameManagerOnGameOpening;
        }
    }
}
