/*
 * SignalR hub serving scoreboard data and settings. Every public method first checks the active
 * licence for the Scoreboard option. When that option is off, the method throws a HubException
 * with a localized message, so nothing is read or changed. Scoreboard data comes from the
 * read-model aggregator by fixture id. Screen settings are read and written through the scoreboard
 * controller.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class ScoreboardHub : Hub<IScoreboardHubClient>
    {
        private readonly IScoreboardController scoreboardController;
        private readonly ScoreboardReadModelAggregator scoreboardReadModelAggregator;
        private readonly ILicenseRepository licenseRepository;
        private readonly ILicensingClient licensingClient;

        public ScoreboardHub(IScoreboardController scoreboardController,
            ScoreboardReadModelAggregator scoreboardReadModelAggregator,
            ILicenseRepository licenseRepository,
            ILicensingClient licensingClient)
        {
            this.licenseRepository = licenseRepository;
            this.licensingClient = licensingClient;
            this.scoreboardController = scoreboardController;
            this.scoreboardReadModelAggregator = scoreboardReadModelAggregator;
        }

        /// <summary>
        /// Returns whatever view model the aggregator builds for the fixture id; the id is passed
        /// on as given.
        /// </summary>
        public ScoreboardViewModel GetScoreboardData(RequestMetadata requestMetadata, string fixtureId)
        {
            CheckScoreboardUseIsAllowedByLicense();

            return this.scoreboardReadModelAggregator.GetScoreboardViewModel(fixtureId);
        }

        public ScoreboardSettingsViewModel GetScoreboardSettings(RequestMetadata requestMetadata)
        {
            CheckScoreboardUseIsAllowedByLicense();

            return new ScoreboardSettingsViewModel
            {
                CanShowScoreboard = this.scoreboardController.CanShowScoreboard,
                ScoreboardScreens = scoreboardController.GetScoreboards(),
            };
        }

        /// <summary>
        /// Hands the fixture id and the full page array to the controller in a single call.
        /// </summary>
        public void UpdateScoreboardSettings(RequestMetadata requestMetadata, string fixtureId, ScoreboardPage[] scoreboardScreens)
        {
            CheckScoreboardUseIsAllowedByLicense();

            scoreboardController.UpdateScoreboards(fixtureId, scoreboardScreens);
        }

        /// <summary>
        /// Fetches the active licence details through the licensing client on every call instead of
        /// holding them in the hub.
        /// </summary>
        private void CheckScoreboardUseIsAllowedByLicense()
        {
            if (!licenseRepository.GetActiveLicenseDetails(licensingClient).LicenseOptions.Scoreboard)
            {
                throw new HubException(Resources.Licensing_CannotUseScoreboard);
            }
        }
    }
}
