/*
 * Turns the in-venue feed on for a remote game when it opens, but only if the active license
 * grants the Tvfeed option. The class subscribes to the game manager's GameOpening event in the
 * constructor and unsubscribes in Dispose. Settings are written only when none exist yet for that
 * fixture, using the TV feed listener port from the environment configuration.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using System;
using QuadeTra.LiveStats.Licensing.Extensions;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    /// <summary>
    ///  Automatically enables in-venue feed if required.
    /// </summary>
    public sealed class AutoInVenueFeedActivator: IDisposable
    {
        private readonly GameManager _gameManager;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        private readonly ILiveStatsEnvironment _environment;
        private readonly IGameDataManager _gameDataManager;
        private readonly IActiveLicenseProvider _activeLicenseProvider;

        public AutoInVenueFeedActivator(GameManager gameManager,
                                        IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
                                        IActiveLicenseProvider activeLicenseProvider,
                                        ILiveStatsEnvironment environment,
                                        IGameDataManager gameDataManager)
        {
            _gameManager = gameManager;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _activeLicenseProvider = activeLicenseProvider;
            _environment = environment;
            _gameDataManager = gameDataManager;
            gameManager.GameOpening += OnGameOpening;
        }

        private void OnGameOpening(object sender, string fixtureId)
        {
            // The license check runs first. If it fails, || short-circuits and IsRemoteGame is
            // never called. Local games are left unchanged.
            if (!IsTvFeedEnabledByLicense() || !_gameDataManager.IsRemoteGame(fixtureId))
            {
                return;
            }

            var tvFeedConfig = _inVenueFeedSettingsRepository.Get(fixtureId);

            // An existing record is kept as it is, even one with IsOn false, so the feed is
            // switched on automatically only the first time a fixture opens without settings.
            if (tvFeedConfig == null)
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
            _gameManager.GameOpening -= OnGameOpening;
        }

        private bool IsTvFeedEnabledByLicense()
        {
            // The license is fetched on every opening, so a change to the active license takes
            // effect for the next game opened.
            return _activeLicenseProvider.GetActiveLicense().Allow(LicenseOptionName.Tvfeed);
        }
    }
}
