/*
 * Wraps an in-venue feed settings repository so the current test game reads the settings of the
 * fixture it was copied from, while stores and deletes for the test id never reach the wrapped
 * repository. Each call first asks the test-game manager whether the id belongs to the test game;
 * other ids pass straight through.
 */
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public sealed class InVenueFeedSettingsRepositoryDecorator : IInVenueFeedSettingsRepository
    {
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        private readonly ITestGameDataManager _testGameDataManager;

        public InVenueFeedSettingsRepositoryDecorator(IInVenueFeedSettingsRepository inVenueFeedSettingsRepository, ITestGameDataManager testGameDataManager)
        {
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _testGameDataManager = testGameDataManager;
        }

        public InVenueFeedSettings Get(string fixtureId)
        {
            if (_testGameDataManager.IsTestGame(fixtureId))
            {
                var testGame = _testGameDataManager.GetTestGame();
                // Lookup goes by the original fixture id because Store below never passes the test
                // id to the wrapped repository.
                var inVenueFeedSettings = _inVenueFeedSettingsRepository.Get(testGame.OriginalFixtureId);
                if (inVenueFeedSettings == null)
                {
                    // With nothing saved for the source fixture, the test game gets fresh settings
                    // with the feed on and port 7677; these are not stored.
                    inVenueFeedSettings = new InVenueFeedSettings
                    {
                        FixtureId = fixtureId,
                        IsOn = true,
                        PortNumber = 7677
                    };
                }
                else
                {
                    // The feed is forced on for the test game and the settings take the test id;
                    // this changes the object returned by the inner repository, and Store ignores
                    // it for the test id.
                    inVenueFeedSettings.FixtureId = fixtureId;
                    inVenueFeedSettings.IsOn = true;
                }

                return inVenueFeedSettings;
            }

            return _inVenueFeedSettingsRepository.Get(fixtureId);
        }

        public void Store(InVenueFeedSettings inVenueFeedSettings)
        {
            // Settings tagged with the test id are dropped silently, so edits made during a test
            // game do not persist.
            if (!_testGameDataManager.IsTestGame(inVenueFeedSettings.FixtureId))
            {
                _inVenueFeedSettingsRepository.Store(inVenueFeedSettings);
            }
        }

        public void Delete(string fixtureId)
        {
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                _inVenueFeedSettingsRepository.Delete(fixtureId);
            }
        }
    }
}
