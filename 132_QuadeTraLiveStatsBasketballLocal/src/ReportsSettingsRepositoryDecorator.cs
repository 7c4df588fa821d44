/*
 * Wraps the reports settings repository so the current test game's print settings are read from
 * and written to the test-game manager instead of the wrapped repository. Calls for any other
 * fixture id pass through, deletes for the test id are ignored, and SettingsUpdated events from
 * the wrapped repository are re-raised from this decorator.
 */
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using ReportsSettings = QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public sealed class ReportsSettingsRepositoryDecorator : IReportsSettingsRepository
    {
        private readonly IReportsSettingsRepository _reportsSettingsRepository;
        private readonly ITestGameDataManager _testGameDataManager;

        public event EventHandler<ReportsSettingsArgs> SettingsUpdated;

        public ReportsSettingsRepositoryDecorator(IReportsSettingsRepository reportsSettingsRepository, ITestGameDataManager testGameDataManager)
        {
            _reportsSettingsRepository = reportsSettingsRepository;
            _testGameDataManager = testGameDataManager;
            _reportsSettingsRepository.SettingsUpdated += ReportsSettingsRepositoryOnSettingsUpdated;
        }

        public ReportsSettings.ReportsSettings Get(string fixtureId)
        {
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                return _reportsSettingsRepository.Get(fixtureId);
            }

            // Not null right after creation, because TestGame substitutes a new ReportsSettings
            // when given none.
            return _testGameDataManager.GetTestGame().GamePrintSettings;
        }

        public void Store(ReportsSettings.ReportsSettings reportsSettings)
        {
            if (!_testGameDataManager.IsTestGame(reportsSettings.FixtureId))
            {
                _reportsSettingsRepository.Store(reportsSettings);
                return;
            }

            // Storing under the test id replaces the manager's object and raises no
            // SettingsUpdated event.
            _testGameDataManager.GetTestGame().GamePrintSettings = reportsSettings;
        }

        public void Delete(string fixtureId)
        {
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                _reportsSettingsRepository.Delete(fixtureId);
            }
        }

        private void ReportsSettingsRepositoryOnSettingsUpdated(object sender, ReportsSettingsArgs e)
        {
            SettingsUpdated?.Invoke(sender, e);
        }
    }
}
