/*
 * Creates default TV feed settings for a fixture when a game opens, if the active license enables
 * the TV feed and the fixture id passes IsDwhFixtureKey. The constructor subscribes to
 * GameManager.GameOpening and Dispose unsubscribes. Settings are written only when none are stored
 * for that fixture.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public sealed class AutoTvFeedActivator : IDisposable
    {
        private readonly GameManager gameManager;
        private readonly ITvFeedSettingsRepository tvFeedSettingsRepository;
        private readonly ILicenseRepository licenseRepository;
        private readonly Configuration.LiveStatsEnvironment environment;
        private readonly ILicensingClient licensingClient;

        public AutoTvFeedActivator(GameManager gameManager, ITvFeedSettingsRepository tvFeedSettingsRepository, ILicenseRepository licenseRepository, ILicensingClient licensingClient, Configuration.LiveStatsEnvironment environment)
        {
            this.gameManager = gameManager;
            this.tvFeedSettingsRepository = tvFeedSettingsRepository;
            this.licenseRepository = licenseRepository;
            this.licensingClient = licensingClient;
            this.environment = environment;

            // The subscription starts at construction, so the activator must be disposed to stop
            // reacting to game openings.
            gameManager.GameOpening += OnGameOpening;
        }

        private void OnGameOpening(object sender, string fixtureId)
        {
            if (!IsTvFeedEnabledByLicense() || !fixtureId.IsDwhFixtureKey())
                return;

            // Null means nothing is stored yet. Existing settings are left unchanged; otherwise
            // the feed is stored as enabled with the configured listener port.
            if (null == tvFeedSettingsRepository.GetTvFeedSettings(fixtureId))
                tvFeedSettingsRepository.StoreTvFeedSettings(fixtureId, true, environment.Configuration.TvFeedListenerPort);
        }

        public void Dispose()
        {
            gameManager.GameOpening -= OnGameOpening;
        }

        private bool IsTvFeedEnabledByLicense()
        {
            // The license is queried on each game opening, not once at construction.
            return licenseRepository.GetActiveLicenseDetails(licensingClient, false).LicenseOptions.Tvfeed;
        }
    }
}
