/*
 * Wraps the local game repository so the single test game lives only in the test-game manager:
 * lookups and stores by its id use that in-memory copy, deletes for it do nothing, and other ids
 * reach the wrapped repository. GetAll and the predicate lookup always go to the wrapped
 * repository, so they see only what it holds. GameUpdated events from the wrapped repository are
 * re-raised from this decorator with the original sender.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public sealed class LocalGameRepositoryDecorator : ILocalGameRepository
    {
        private readonly ILocalGameRepository _localGameRepository;
        private readonly ITestGameDataManager _testGameDataManager;

        public event EventHandler<LocalGameArgs> GameUpdated;

        public LocalGameRepositoryDecorator(ILocalGameRepository localGameRepository, ITestGameDataManager testGameDataManager)
        {
            _localGameRepository = localGameRepository;
            _testGameDataManager = testGameDataManager;
            _localGameRepository.GameUpdated += LocalGameRepositoryOnGameUpdated;
        }

        public LocalGame[] GetAll()
        {
            return _localGameRepository.GetAll();
        }

        public LocalGame Get(string fixtureId)
        {
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                return _localGameRepository.Get(fixtureId);
            }

            return _testGameDataManager.GetTestGame().GameMetadata;
        }

        public LocalGame Get(Func<LocalGame, bool> predicate)
        {
            return _localGameRepository.Get(predicate);
        }

        public void Store(LocalGame localGame)
        {
            if (!_testGameDataManager.IsTestGame(localGame.FixtureId))
            {
                _localGameRepository.Store(localGame);
                return;
            }

            // Replacing the test game's metadata raises no GameUpdated event, since only the
            // wrapped repository's events are forwarded.
            _testGameDataManager.GetTestGame().GameMetadata = localGame;
        }

        public void Delete(string fixtureId)
        {
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                _localGameRepository.Delete(fixtureId);
            }
        }

        private void LocalGameRepositoryOnGameUpdated(object sender, LocalGameArgs e)
        {
            GameUpdated?.Invoke(sender, e);
        }
    }
}
