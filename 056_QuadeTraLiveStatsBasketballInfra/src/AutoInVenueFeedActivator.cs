/*
 * When the game manager opens a fixture, this stores default in-venue feed settings for it:
 * enabled, on the configured TV feed listener port. That happens only if the active license allows
 * the TV feed, the fixture id passes IsDwhFixtureKey, and no settings are stored for it yet.
 * Existing settings are never overwritten, so a choice already saved for the fixture survives
 * reopening it. Dispose unsubscribes from GameOpening.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using System;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public sealed class AutoInVenueFeedActivator : IDisposable
    {
        private readonly GameManager _gameManager;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly LiveStatsEnvironment _environment;

        public AutoInVenueFeedActivator(GameManager gameManager,
            IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
            IActiveLicenseProvider activeLicenseProvider,
            LiveStatsEnvironment environment)
        {
            _gameManager = gameManager;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            _activeLicenseProvider = activeLicenseProvider;
            _environment = environment;

            gameManager.GameOpening += OnGameOpening;
        }

        private void OnGameOpening(object sender, string fixtureId)
        {
            // The license is checked first, so the fixture key test runs only when the feed is
            // licensed.
            if (!IsTvFeedEnabledByLicense() || !fixtureId.IsDwhFixtureKey())
            {
                return;
            }

            var settings = _inVenueFeedSettingsRepository.GetInVenueFeedSettings(fixtureId);
            if (settings == null)
            {
                _inVenueFeedSettingsRepository.StoreInVenueFeedSettings(fixtureId, true,
                    _environment.Configuration.TvFeedListenerPort);
            }
        }

        public void Dispose()
        {
            _gameManager.GameOpening -= OnGameOpening;
        }

        private bool IsTvFeedEnabledByLicense()
        {
            var licenseDetails = _activeLicenseProvider.GetActiveLicense().Data;
            // Missing license data, missing options or a null Tvfeed value all count as disabled.
            return licenseDetails?.LicenseOptions?.Tvfeed == true;
        }
    }
}
