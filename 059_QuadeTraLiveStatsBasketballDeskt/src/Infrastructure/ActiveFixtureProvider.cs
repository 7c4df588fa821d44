/*
 * Tracks which fixture the app currently has open by listening to the game manager's GameOpening
 * event. Each opening replaces FixtureId and asks the game data manager again whether that fixture
 * is remote. The subscription is made in the constructor and removed only by Dispose, so the
 * instance keeps receiving openings until it is disposed.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using System;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    public sealed class ActiveFixtureProvider : IActiveFixtureProvider, IDisposable
    {
        #region Fields

        private readonly GameManager _gameManager;
        private readonly IGameDataManager _gameDataManager;

        #endregion

        #region Constructor

        public ActiveFixtureProvider(GameManager gameManager, IGameDataManager gameDataManager)
        {
            _gameManager = gameManager;
            _gameDataManager = gameDataManager;
            // FixtureId stays null, and IsRemote stays false, until the first GameOpening fires
            // after construction.
            FixtureId = null;
            gameManager.GameOpening += GameManagerOnGameOpening;
        }

        #endregion

        #region Event handlers

        private void GameManagerOnGameOpening(object sender, string fixtureId)
        {
            FixtureId = fixtureId;
            IsRemote = _gameDataManager.IsRemoteGame(fixtureId);
        }

        #endregion

        #region Properties
            
        public string FixtureId { get; private set; }
        
        /// <summary>
        /// Is this game remote game.
        /// </summary>
        public bool IsRemote { get; private set; }

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            _gameManager.GameOpening -= GameManagerOnGameOpening;
        }

        #endregion
    }
}
