/*
 * SignalR hub that exposes application-update operations to clients. Clients can ask whether
 * UI-driven updates are enabled, get details of the latest available version, start the update,
 * and fetch release notes from the running build up to the latest one. Each method receives a
 * RequestMetadata argument that it does not read. The hub only forwards calls to the auto-updater,
 * the application metadata and the release notes service.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update
{
    public class UpdateHub : Hub
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<UpdateHub>();
        private readonly IBasketballApplicationMetadata _basketballApplicationMetadata;
        private readonly IInAppAutoUpdater _inAppAutoUpdater;
        private readonly IReleaseNotesProvider _releaseNotesProvider;
        private readonly IReleaseNotesService _releaseNotesService;
        private readonly ILiveStatsEnvironment _currentEnvironment;
        /// <summary>
        /// Set at construction and returned unchanged by IsUiUpdateEnabled.
        /// </summary>
        private readonly bool _uiUpdateEnabled;

        public UpdateHub(IBasketballApplicationMetadata basketballApplicationMetadata,
            IInAppAutoUpdater inAppAutoUpdater, IReleaseNotesService releaseNotesService, ILiveStatsEnvironment environment, bool uiUpdateEnabled)
        {
            _basketballApplicationMetadata = basketballApplicationMetadata;
            _inAppAutoUpdater = inAppAutoUpdater;
            _releaseNotesService = releaseNotesService;
            _currentEnvironment = environment;
            _uiUpdateEnabled = uiUpdateEnabled;
        }

        public bool IsUiUpdateEnabled(RequestMetadata requestMetadata)
        {
            return _uiUpdateEnabled;
        }

        public AvailableVersionDetailsModel GetAvailableVersion(RequestMetadata requestMetadata)
        {
            var availableVersion = _inAppAutoUpdater.GetAvailableVersion();

            // IsUpdateAvailable is a plain inequality between the running BuildVersion and the
            // offered Version. A difference in either direction counts as available, since no
            // version ordering is compared.
            return new AvailableVersionDetailsModel
            {
                AvailableVersion = availableVersion.ReleaseVersion,
                IsUpdateAvailable = _basketballApplicationMetadata.VersionInfo.BuildVersion != availableVersion.Version,
                PackageSizeBytes = availableVersion.PackageSizeBytes
            };
        }

        /// <summary>
        /// Hands off to the auto-updater; the hub method returns once IInAppAutoUpdater.Update
        /// returns.
        /// </summary>
        public void Update(RequestMetadata requestMetadata)
        {
            _inAppAutoUpdater.Update();
        }

        public async Task<ReleaseNotes> GetReleaseNotes(RequestMetadata requestMetadata)
        {
            // Release notes are requested from the running BuildVersion onward. The awaited result
            // is wrapped in a ReleaseNotes object for the client.
            var currentVersion = _currentEnvironment.ApplicationMetadata.VersionInfo.BuildVersion;
            return new ReleaseNotes(await _releaseNotesService.GetReleaseNotesTillLatestVersion(currentVersion));
        }
    }
}
