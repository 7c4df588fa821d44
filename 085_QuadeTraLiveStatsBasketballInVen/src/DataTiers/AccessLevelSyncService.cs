/*
 * Keeps the local in-venue feed license store in step with a remote sync service.
 * CheckAndUpdateLicensesAsync compares the remote last-update tick count with one saved in
 * application settings. It downloads the full license list only when the remote value is newer,
 * replaces every stored license, and then records the new tick count. ClearSavedLicenses removes
 * both the saved tick count and the licenses, so the next check against a positive remote value
 * downloads again.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers
{
    public class AccessLevelSyncService
    {
        #region Fields

        private static readonly ILogger _logger = LoggerManager.GetLogger<AccessLevelSyncService>();
        private readonly ISyncServiceTransport _syncServiceTransport;
        private readonly IInVenueFeedLicenseRepository _inVenueFeedLicenseRepository;
        private readonly IApplicationSettingsRepository _appSettingsRepository;

        #endregion Fields

        #region Constructors

        public AccessLevelSyncService(ISyncServiceTransport syncServiceTransport, IInVenueFeedLicenseRepository writeRepository,
            IApplicationSettingsRepository appSettingsRepository)
        {
            _syncServiceTransport = syncServiceTransport;
            _inVenueFeedLicenseRepository = writeRepository;
            _appSettingsRepository = appSettingsRepository;
        }

        #endregion Constructors

        #region Methods

        public async Task CheckAndUpdateLicensesAsync()
        {
            var latestSyncDbUpdateTimeTicks = await _syncServiceTransport.GetLastUpdatedTimeTicks();
            // A zero from the transport is treated as no usable answer, and nothing local is
            // touched.
            if (latestSyncDbUpdateTimeTicks == 0)
            {
                _logger.Warn("Received 0 last updated time value from SyncServiceTransport. Not Updating.");
                return;
            }

            // A missing or unparsable setting leaves the out value at 0, so any positive remote
            // value triggers a pull. For example, with no setting and a remote value of 5000, 5000
            // > 0 and the licenses are pulled.
            long.TryParse(_appSettingsRepository.Get("LastInVenueFeedAccessDbUpdateTime", ""), out var ourDbUpdateTimeTicks);
            if (latestSyncDbUpdateTimeTicks <= ourDbUpdateTimeTicks)
            {
                _logger.Info("Local database matches latest API DB. Not updating.");
                return;
            }

            _logger.Info("Newer version of In Venue Feed Access DB Is available. Pulling..");

            InVenueFeedLicense[] newLicenses;
            try
            {
                newLicenses = await _syncServiceTransport.GetDatabaseSyncData();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to retrieve venue feed access licences from API and deserialize them.");
                return;
            }

            // Deletion happens only after the download succeeded, so a failed fetch keeps the old
            // licenses. The tick count is written after all licenses are stored, so if storing
            // throws, the saved value stays old and the next run pulls again.
            _inVenueFeedLicenseRepository.DeleteAll();
            foreach (var license in newLicenses)
            {
                _inVenueFeedLicenseRepository.Store(license);
            }

            _appSettingsRepository.Store("LastInVenueFeedAccessDbUpdateTime",
                latestSyncDbUpdateTimeTicks.ToString(CultureInfo.InvariantCulture));

            _logger.Info("Updated local in venue feed licences database. Update time: {0}.", latestSyncDbUpdateTimeTicks.ToString());
        }

        /// <summary>
        /// Logs and rethrows. The setting is deleted first, so if that throws, the licenses are
        /// left in place.
        /// </summary>
        public void ClearSavedLicenses()
        {
            try
            {
                _appSettingsRepository.Delete("LastInVenueFeedAccessDbUpdateTime");
                _inVenueFeedLicenseRepository.DeleteAll();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to clear all local in venue feed access licences.");
                throw;
            }
        }

        #endregion Methods
    }
}
