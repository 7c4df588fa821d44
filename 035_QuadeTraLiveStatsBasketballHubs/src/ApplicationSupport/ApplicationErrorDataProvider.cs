/*
 * Builds an error report from a user's description by gathering the active license, the fixture of
 * the currently opened game, the device name, the environment short code, a screenshot and version
 * details into one Report. GetErrorReport drives the work. It asks the game manager for the opened
 * fixture id, and both the in-game flag and the fixture data depend on whether that id is empty.
 * GetFixtureData reads the local game record and, when setup JSON is present, pulls the match id
 * out of it. If parsing fails, the error is logged and the partial fixture data is still returned.
 */
using System;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.Logging;
using Newtonsoft.Json;
using License = QuadeTra.LiveStats.DataContracts.ErrorReports.License;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public class ApplicationErrorDataProvider : IApplicationErrorDataProvider
    {
        private readonly ILocalGamesRepository _localGamesRepository;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly IApplicationScreenShotProvider _applicationScreenShotProvider;
        private readonly ISystemInformationProvider _systemInformationProvider;
        private readonly LiveStatsEnvironment _environment;
        private readonly GameManager _gameManager;
        private static readonly ILogger _logger = LoggerManager.GetLogger<ApplicationErrorDataProvider>();

        public ApplicationErrorDataProvider(ILocalGamesRepository localGamesRepository,
            IActiveLicenseProvider activeLicenseProvider,
            IApplicationScreenShotProvider applicationScreenShotProvider,
            ISystemInformationProvider systemInformationProvider,
            LiveStatsEnvironment environment,
            GameManager gameManager)
        {
            _localGamesRepository = localGamesRepository;
            _activeLicenseProvider = activeLicenseProvider;
            _applicationScreenShotProvider = applicationScreenShotProvider;
            _systemInformationProvider = systemInformationProvider;
            _environment = environment;
            _gameManager = gameManager;
        }

        public Report GetErrorReport(string description)
        {
            // GetLicense returns null when the result has no Data, so the report's License can be
            // null.
            var activeLicense = _activeLicenseProvider.GetActiveLicense();
            License license = GetLicense(activeLicense);
            // A null or empty id means no game is open; the flag below and GetFixtureData both
            // rely on that test.
            var fixtureId = _gameManager.GetOpenedGameFixtureId();
            // True when a game is open, i.e. the fixture id is set.
            var submittedInGame = !string.IsNullOrEmpty(fixtureId);
            // GetFixtureData never returns null here, so the FixtureData array below always holds
            // one element. That element is an empty object when no game is open.
            var fixtureData = GetFixtureData(fixtureId);

            // For a display name "X" the subject becomes "X - Error report". The description fills
            // both Body and UserErrorText.
            var report = new Report
            {
                Subject = $"{_environment.ApplicationMetadata.ApplicationDisplayName} - Error report",
                Body = description,
                Data = new Data
                {
                    UserErrorText = description,
                    SubmittedInGame = submittedInGame,
                    DeviceName = _systemInformationProvider.GetSystemInformation()?.DeviceName,
                    License = license,
                    Environment = _environment.Details.ShortCode,
                    FixtureData = new[] { fixtureData },
                    ScreenShot = new ImageInfo
                    {
                        Base64 = _applicationScreenShotProvider.GetBase64ScreenShot()
                    },
                    VersionInfo = new VersionInformation(
                        _environment.ApplicationMetadata.VersionInfo.ReleaseVersion,
                        _environment.ApplicationMetadata.VersionInfo.FullVersion,
                        _environment.ApplicationMetadata.VersionInfo.BuildVersion,
                        _environment.ApplicationMetadata.VersionInfo.BuildTimestampUtc,
                        _environment.ApplicationMetadata.VersionInfo.Commit)
                }
            };

            return report;
        }

        /// <summary>
        /// Maps the detailed license result onto the error-report License contract. Sport and
        /// Product are turned into text with ToString.
        /// </summary>
        private License GetLicense(LicenseDetailedResult license)
        {
            if (license.Data == null)
            {
                return null;
            }

            return new License
            {
                Name = license.Data.Name,
                Sport = license.Data.Sport.ToString(),
                Product = license.Data.Product.ToString(),
                ExpiryDate = license.Data.ExpiryDate,
                GenerationDate = license.Data.GenerationDate
            };
        }

        private LiveStats.DataContracts.ErrorReports.FixtureData GetFixtureData(string fixtureId)
        {
            if (string.IsNullOrEmpty(fixtureId))
            {
                // With no opened fixture, an empty object with default values keeps the report's
                // fixture array non-empty.
                return new LiveStats.DataContracts.ErrorReports.FixtureData();
            }

            var game = _localGamesRepository.GetGame(fixtureId);
            // IsOpen is always true because this path runs only for the fixture the game manager
            // reports as opened. IsPostGameEdit copies the game's IsRemoteGame flag.
            var fixtureData = new LiveStats.DataContracts.ErrorReports.FixtureData
            {
                FixtureId = game.FixtureId,
                IsOpen = true,
                IsPostGameEdit = game.IsRemoteGame,
                ScheduledDate = game.ScheduledDate
            };
            // Without setup JSON there is no match id to extract, so the fixture data goes back
            // without MatchId.
            if (string.IsNullOrEmpty(game.SetupData))
            {
                return fixtureData;
            }

            try
            {
                // The setup JSON is deserialized with Newtonsoft into a Fixture, and its match id
                // is stored as text. Any exception thrown here is logged by the catch below, and
                // the caller still gets the fixture data without MatchId.
                var setupDataFixture = JsonConvert.DeserializeObject<Fixture>(game.SetupData);
                fixtureData.MatchId = setupDataFixture?.MatchInformation.Match.MatchId.ToString();
                return fixtureData;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when deserializing fixtureData");
                return fixtureData;
            }
        }
    }
}
