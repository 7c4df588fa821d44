/*
 * Turns on the in-venue feed automatically when a game opens. This happens only if the active
 * license enables the TV feed and the fixture id is a data-warehouse fixture key. It then stores
 * enabled feed settings with the configured listener port, but only for fixtures that have no
 * settings yet. The handler is attached to GameOpening in the constructor and detached in Dispose.
 */
using System;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Configuration;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public sealed class AutoInVenueFeedActivator : IDisposable
    {
        private readonly GameManager gameManager;
        private readonly IInVenueFeedSettingsRepository inVenueFeedSettingsRepository;
        private readonly ILicenseRepository licenseRepository;
        private readonly LiveStatsEnvironment environment;
        private readonly ILicensingClient licensingClient;

        public AutoInVenueFeedActivator(
            GameManager gameManager,
            IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
            ILicenseRepository licenseRepository,
            ILicensingClient licensingClient,
            LiveStatsEnvironment environment
        )
        {
            this.gameManager = gameManager;
            this.inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
            this.licenseRepository = licenseRepository;
            this.licensingClient = licensingClient;
            this.environment = environment;

            gameManager.GameOpening += OnGameOpening;
        }

        private void OnGameOpening(object sender, string fixtureId)
        {
            // The license is checked first, so every opening queries the license repository, even
            // for fixtures that are not data-warehouse keys.
            if (!IsTvFeedEnabledByLicense() || !fixtureId.IsDwhFixtureKey()) return;

            var feedSettings = inVenueFeedSettingsRepository.GetInVenueFeedSettings(fixtureId);
            // Settings that already exist, enabled or not, are left untouched, so an earlier
            // stored choice for that fixture is never overwritten.
            if (feedSettings == null)
            {
                inVenueFeedSettingsRepository.StoreInVenueFeedSettings(fixtureId, true, environment.Configuration.TvFeedListenerPort);
            }
        }

        public void Dispose()
        {
            gameManager.GameOpening -= OnGameOpening;
        }

        private bool IsTvFeedEnabledByLicense()
        {
            // The license is read on each call rather than cached, so a license change takes
            // effect at the next game opening.
            var license = licenseRepository.GetActiveLicenseDetails(licensingClient, false);
            return license.LicenseOptions.Tvfeed;
        }
    }
}
