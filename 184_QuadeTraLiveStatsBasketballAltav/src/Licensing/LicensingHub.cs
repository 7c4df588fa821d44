/*
 * Exposes license management to SignalR clients: adding, editing, deleting, activating and
 * refreshing league licenses, plus a locally created personal license. League license details come
 * from the licensing client and are stored in the license repository with their encrypted data.
 * The repository also tracks which license is active. Reading the active license passes that
 * stored data back to the client and filters the match list by the fixture ids of local games.
 * Failures inside the try blocks are logged and rethrown as HubHelper.Failure with a resource
 * message, while validation failures are thrown without logging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing
{
    public class LicensingHub : Microsoft.AspNet.SignalR.Hub
    {
        private readonly ILicenseRepository licenseRepository;
        private readonly ILicensingClient licensingClient;
        private readonly ILocalGamesRepository localGamesRepository;

        public LicensingHub(ILicenseRepository licenseRepository, ILicensingClient licensingClient, ILocalGamesRepository localGamesRepository)
        {
            Guard.ArgumentNotNull(licenseRepository, nameof(licenseRepository));
            Guard.ArgumentNotNull(licensingClient, nameof(licensingClient));
            Guard.ArgumentNotNull(localGamesRepository, nameof(localGamesRepository));

            this.licenseRepository = licenseRepository;
            this.licensingClient = licensingClient;
            this.localGamesRepository = localGamesRepository;
        }

        public async Task AddLeagueLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            // The duplicate check runs against the local repository before any call to the
            // licensing client, so a key that is already stored never reaches the service.
            if (licenseRepository.GetLicense(licenseKey) != null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithProvidedKeyAlreadyAdded);
            }

            // A null result means the service could not resolve the key. Otherwise the license is
            // stored under the LicenseCode the service returns, together with its encrypted data
            // and the current UTC time.
            var license = await licensingClient.GetLicense(licenseKey);
            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_CannotGetLicenseWithProvidedKey);
            }

            try
            {
                licenseRepository.AddLicense(new LocalStorage.Licenses.License
                {
                    LicenseKey = license.LicenseCode,
                    Name = license.Name,
                    LicenseData = license.EncryptedData,
                    LastTimeUpdatedUtc = DateTime.UtcNow
                });
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to add league license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_add_license);
            }
        }

        /// <summary>
        /// Only keys already in the local repository can be activated; an unknown key fails before
        /// the repository is touched.
        /// </summary>
        public void SetActiveLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            var license = licenseRepository.GetLicense(licenseKey);
            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithSpecifiedKeyNotFound);
            }

            try
            {
                licenseRepository.SetActiveLicense(license);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to set active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_set_active_license);
            }
        }

        /// <summary>
        /// Reuses the existing personal license if there is one, and otherwise creates it with a
        /// fresh Guid string as its key. Repeated calls therefore just reactivate the same record
        /// rather than adding new ones.
        /// </summary>
        public void UsePersonalLicense(RequestMetadata requestMetadata)
        {
            // Unlike the league methods, the lookup also sits inside the try, so every failure
            // here is logged.
            try
            {
                var personalLicense = licenseRepository.GetPersonalLicense();
                if (personalLicense == null)
                {
                    personalLicense = new LocalStorage.Licenses.License
                    {
                        Name = Properties.Resources.Licensing_PersonalLicense,
                        IsPersonal = true,
                        LicenseKey = Guid.NewGuid().ToString()
                    };

                    licenseRepository.AddLicense(personalLicense);
                }

                licenseRepository.SetActiveLicense(personalLicense);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to activate personal license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_activate_personal_license);
            }
        }
        
        /// <summary>
        /// Returns an empty result (Data null) when nothing is active. For the personal license it
        /// returns a PersonalLicenseInfo built from the key alone, without contacting the licensing
        /// client.
        /// </summary>
        public LicenseDetailedResult GetActiveLicense(RequestMetadata requestMetadata)
        {
            try
            {
                var activeLicense = licenseRepository.GetActiveLicense();

                if (activeLicense == null)
                {
                    return new LicenseDetailedResult();
                }

                if (activeLicense.IsPersonal)
                {
                    return new LicenseDetailedResult
                    {
                        Data = new PersonalLicenseInfo(activeLicense.LicenseKey)
                    };
                }

                // Uses the overload that also takes the stored LicenseData and returns the license
                // directly, unlike the awaited key-only calls elsewhere in this hub.
                var license = licensingClient.GetLicense(activeLicense.LicenseKey, activeLicense.LicenseData);

                // The fixture ids of every locally stored game become the exclusion list, which
                // LicenseDetailedInfo compares against each match's StreamKey.
                var excludedMatchIds = localGamesRepository.GetAllGames().Select(m => m.FixtureId).ToArray();

                return new LicenseDetailedResult
                {
                    Data = new LicenseDetailedInfo(license, excludedMatchIds)
                };
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to get active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_get_active_license);
            }
        }

        /// <summary>
        /// Lists every stored license, personal ones included, as LicenseBaseInfo summaries.
        /// </summary>
        public LicensesResult GetAll(RequestMetadata requestMetadata)
        {
            try
            {
                var licenses = licenseRepository.GetAllLicenses().Select(l => new LicenseBaseInfo(l)).ToArray();
                return new LicensesResult
                {
                    Data = licenses
                };
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to get all licences.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_get_available_licenses);
            }
        }

        /// <summary>
        /// Both checks come before the write: existingKey must be stored locally, and newKey must
        /// resolve at the licensing client.
        /// </summary>
        public async Task EditLeagueLicense(RequestMetadata requestMetadata, string existingKey, string newKey)
        {
            if (licenseRepository.GetLicense(existingKey) == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithSpecifiedKeyNotFound);
            }

            var license = await licensingClient.GetLicense(newKey);
            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_UnableToRetrieveLicenseDetails);
            }

            try
            {
                // The edit targets existingKey but passes the fetched LicenseCode as the key, so
                // the record's key becomes whatever the service returned for newKey.
                licenseRepository.EditLicense(existingKey, new LocalStorage.Licenses.License
                {
                    LicenseKey = license.LicenseCode,
                    Name = license.Name,
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    LicenseData = license.EncryptedData
                });
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to update license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_update_license);
            }
        }

        /// <summary>
        /// The active license cannot be deleted; its key is compared with the requested record's
        /// key. When nothing is active, any stored license may be removed.
        /// </summary>
        public void DeleteLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            var license = licenseRepository.GetLicense(licenseKey);
            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_LicenseWithSpecifiedKeyNotFound);
            }

            var activeLicense = licenseRepository.GetActiveLicense();
            if (activeLicense != null && license.LicenseKey == activeLicense.LicenseKey)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_CannotDeleteActiveLicense);
            }

            try
            {
                licenseRepository.DeleteLicense(licenseKey);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to delete license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_delete_license);
            }
        }

        public async Task RefreshActiveLicense(RequestMetadata requestMetadata)
        {
            var activeLicense = licenseRepository.GetActiveLicense();
            // There is nothing to refresh when no license is active or when the active one is
            // personal, since only league licenses are fetched from the licensing client.
            if (activeLicense == null || activeLicense.IsPersonal)
            {
                return;
            }

            var license = await licensingClient.GetLicense(activeLicense.LicenseKey);
            if (license == null)
            {
                throw HubHelper.Failure(Properties.Resources.Licensing_UnableToRetrieveLicenseDetails);
            }

            try
            {
                // Rewrites the active record under its current key with the freshly fetched name,
                // code, encrypted data and current UTC time. A null fetch result has already
                // failed before this point.
                licenseRepository.EditLicense(activeLicense.LicenseKey, new LocalStorage.Licenses.License
                {
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    LicenseData = license.EncryptedData,
                    Name = license.Name,
                    LicenseKey = license.LicenseCode
                });
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to refresh active license.");
                throw HubHelper.Failure(Properties.Resources.Couldn_t_refresh_active_license);
            }
        }

        /// <summary>
        /// Static, so one logger is shared across hub instances rather than created for each
        /// instance.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<LicensingHub>();
    }
}
