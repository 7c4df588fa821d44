/*
 * Exposes license management to SignalR clients on top of a local license store and a remote
 * licensing client. League licenses are fetched remotely by key and saved together with their
 * encrypted data. One stored license is marked active, or a locally generated personal license is
 * used instead. Reading the active license rebuilds its details from that stored data and hides
 * matches already saved as local games. Precondition failures are thrown directly, while failures
 * during the storage work are logged and rethrown as hub failures carrying resource messages.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
    public class LicensingHub : Hub
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<LicensingHub>();
        private readonly ILicenseRepository _licenseRepository;
        private readonly ILicensingClient _licensingClient;
        private readonly ILocalGamesRepository _localGamesRepository;
        
        /// <summary>
        /// Read only in GetActiveLicense, for the TV feed override flag.
        /// </summary>
        private readonly FixtureConfiguration _fixtureConfiguration;

        public LicensingHub(ILicenseRepository licenseRepository, ILicensingClient licensingClient, ILocalGamesRepository localGamesRepository, FixtureConfiguration fixtureConfiguration)
        {
            Guard.ArgumentNotNull(licenseRepository, "licenseRepository");
            Guard.ArgumentNotNull(licensingClient, "licensingClient");
            Guard.ArgumentNotNull(localGamesRepository, "localGamesRepository");

            _licenseRepository = licenseRepository;
            _licensingClient = licensingClient;
            _localGamesRepository = localGamesRepository;
            _fixtureConfiguration = fixtureConfiguration;
        }

        public async Task AddLeagueLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            // Checked before the remote call, so a key that is already stored is rejected without
            // contacting the licensing service. This check and the null check below run outside
            // the try, so they reach the client without being logged.
            if (_licenseRepository.GetLicense(licenseKey) != null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithProvidedKeyAlreadyAdded);
            }

            var license = await _licensingClient.GetLicense(licenseKey);

            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_CannotGetLicenseWithProvidedKey);
            }
            
            try
            {
                _logger.Info("Adding licence with key [{0}]", license.LicenseCode);
                // The record is keyed by the LicenseCode the service returned, not the key the
                // caller passed. It stores EncryptedData, which GetActiveLicense later hands back
                // to the client, and IsPersonal stays at its default of false.
                _licenseRepository.AddLicense(new LocalStorage.Licenses.License
                {
                    LicenseKey = license.LicenseCode,
                    Name = license.Name,
                    LicenseData = license.EncryptedData,
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    ExpiresAt = license.ExpiryDate,
                    IsAvailable = license.IsAvailable
                });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to add league license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_add_license, ex);
            }
        }

        public void SetActiveLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            // The record from storage, not the raw key, is passed to the repository, so only
            // licenses already added can become active.
            var storageLicense = _licenseRepository.GetLicense(licenseKey);
            if (storageLicense == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithSpecifiedKeyNotFound);
            }

            try
            {
                _logger.Info("Setting active licence with key [{0}]", licenseKey);
                _licenseRepository.SetActiveLicense(storageLicense);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to set active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_set_active_license, ex);
            }
        }

        public void UsePersonalLicense(RequestMetadata requestMetadata)
        {
            try
            {
                var personalLicense = _licenseRepository.GetPersonalLicense();

                // The first call creates and stores a personal license under a random GUID key;
                // later calls reuse whatever GetPersonalLicense returns.
                if (personalLicense == null)
                {
                    personalLicense = new LocalStorage.Licenses.License
                    {
                        Name = Properties.Resources.Licensing_PersonalLicense,
                        IsPersonal = true,
                        LicenseKey = Guid.NewGuid().ToString(),
                    };
                    _licenseRepository.AddLicense(personalLicense);
                }

                _logger.Info("Setting personal licence as active");
                _licenseRepository.SetActiveLicense(personalLicense);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to activate personal license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_activate_personal_license, ex);
            }
        }

        public LicenseDetailedResult GetActiveLicense(RequestMetadata requestMetadata)
        {
            try
            {
                var storageLicense = _licenseRepository.GetActiveLicense();
                // With nothing active, the result carries null Data instead of throwing.
                if (storageLicense == null)
                {
                    return new LicenseDetailedResult();
                }

                // Personal licenses have no remote record, so their details come from
                // DefaultLicenseProvider using only the stored key.
                if (storageLicense.IsPersonal)
                {
                    return new LicenseDetailedResult
                    {
                        Data = DefaultLicenseProvider.CreatePersonalLicense(storageLicense.LicenseKey)
                    };
                }

                // Uses the overload that takes the stored license data, and its result is used
                // directly without an await.
                var restLicense = _licensingClient.GetLicense(storageLicense.LicenseKey, storageLicense.LicenseData);

                // The fixture ids of every local game become the exclusion list, which
                // LicenseDetailedInfo compares with each match's StreamKey. Example: a local game
                // with fixture id X drops the license match whose StreamKey is X.
                string[] storedMatchIds = _localGamesRepository.GetAllGames().Select(m => m.FixtureId).ToArray();

                return new LicenseDetailedResult
                {
                    Data = new LicenseDetailedInfo(restLicense, _fixtureConfiguration.OnLicensingOverrideTvFeedToEnabled, storedMatchIds)
                };
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to get active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_get_active_license, ex);
            }
        }

        public LicensesResult GetAll(RequestMetadata requestMetadata)
        {
            try
            {
                var storageLicences = _licenseRepository.GetAllLicenses();

                // An empty store yields an empty Data array; each entry keeps only the summary
                // fields of LicenseBaseInfo.
                var result = storageLicences.Select(l => new LicenseBaseInfo(l)).ToArray();

                return new LicensesResult { Data = result };
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to get all licences.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_get_available_licenses, ex);
            }
        }

        public void DeleteLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            var license = _licenseRepository.GetLicense(licenseKey);

            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithSpecifiedKeyNotFound);
            }

            // Keys are compared with the active license so that it cannot be removed while in use;
            // with no active license, any found license may be deleted.
            var activeLicense = _licenseRepository.GetActiveLicense();
            if (activeLicense != null)
            {
                if (license.LicenseKey == activeLicense.LicenseKey)
                {
                    throw HubHelper.Failure(Properties.Resources.Licensing_CannotDeleteActiveLicense);
                }
            }
            
            try
            {
                _logger.Info("Deleting licence with key [{0}]", licenseKey);
                _licenseRepository.DeleteLicense(licenseKey);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to delete license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_delete_license, ex);
            }
        }

        public async Task RefreshActiveLicense(RequestMetadata requestMetadata)
        {
            var activeLicense = _licenseRepository.GetActiveLicense();

            // When nothing is active, or the active license is personal and has no remote record,
            // there is nothing to refresh and the call returns quietly.
            if (activeLicense is null || activeLicense.IsPersonal)
            {
                return;
            }

            var license = await _licensingClient.GetLicense(activeLicense.LicenseKey);

            if (license is null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_UnableToRetrieveLicenseDetails);
            }

            try
            {
                // A fresh record replaces the stored one under the old key. Its key comes from the
                // service's LicenseCode, and LastTimeUpdatedUtc marks when the refresh happened.
                var newStorageLicense = new LocalStorage.Licenses.License
                {
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    LicenseData = license.EncryptedData,
                    Name = license.Name,
                    LicenseKey = license.LicenseCode,
                    ExpiresAt = license.ExpiryDate,
                    IsAvailable = license.IsAvailable,
                };

                _licenseRepository.EditLicense(activeLicense.LicenseKey, newStorageLicense);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to refresh active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_refresh_active_license, ex);
            }
        }
    }
}
