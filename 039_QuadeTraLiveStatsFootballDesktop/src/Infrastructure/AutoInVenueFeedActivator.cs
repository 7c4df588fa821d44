/*
 * Subscribes to the lifecycle manager's GameOpening event in the constructor and unsubscribes in
 * Dispose, so the activator reacts to games only while it is alive and undisposed. On each opening
 * it checks the licence and the fixture id format first. Only then does it write feed settings
 * that are switched on, with the configured listener port, and only when the repository holds none
 * for that fixture.
 */
using System;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;

namespace QuadeTra.LiveStats.Football.DesktopApp.Infrastructure
{
    /// <summary>
    /// Switches the in-venue feed on for a data-warehouse game when it opens, if the active licence
    /// allows the feed and the game has no feed settings yet.
    /// </summary>
    public sealed class AutoInVenueFeedActivator : IDisposable
    {
        private readonly GameLifecycleManager _gameLifecycleManager;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly ILiveStatsEnvironment _environment;

        public AutoInVenueFeedActivator(GameLifecycleManager gameLifecycleManager,
                                        IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
                                        IActiveLicenseProvider activeLicenseProvider,
                                        ILiveStatsEnvironment environment)
        {
            _gameLifecycleManager = gameLifecycleManager;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _activeLicenseProvider = activeLicenseProvider;
            _environment = environment;
            // Subscribing in the constructor means the handler runs for every game opened from now
            // until Dispose.
            _gameLifecycleManager.GameOpening += OnGameOpening;
        }

        private void OnGameOpening(object sender, string fixtureId)
        {
            // The licence is read anew at each opening, so a licence change counts from the next
            // game opened; failing either check leaves the repository untouched.
            if (!_activeLicenseProvider.GetActiveLicense().Allow(LicenseOptionName.Tvfeed) ||
                !FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureId))
            {
                return;
            }

            // Only a missing entry leads to a write; settings already stored, switched on or off,
            // are kept as they are when the game is reopened.
            if (_inVenueFeedSettingsRepository.Get(fixtureId) == null)
            {
                _inVenueFeedSettingsRepository.Store(new InVenueFeedSettings
                {
                    FixtureId = fixtureId,
                    IsOn = true,
                    PortNumber = _environment.Configuration.TvFeedListenerPort
                });
            }
        }

        public void Dispose()
        {
            // Detaches the handler so the lifecycle manager no longer calls into this instance.
            _gameLifecycleManager.GameOpening -= OnGameOpening;
        }
    }
}
