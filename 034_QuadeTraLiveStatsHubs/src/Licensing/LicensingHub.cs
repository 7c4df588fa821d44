/*
 * SignalR hub that lets clients manage locally stored licenses: add one fetched by key from the
 * license data service, mark one active, create or reuse a personal license, list, delete and
 * refresh the active one. The repository holds all license records and which one is active, and
 * every method reads or writes through it. Each method logs failures and turns them into hub
 * failures with a localized message. A HubException raised inside the try is logged and rethrown
 * unchanged, a LicenseException from fetching becomes a fixed "cannot get license" failure, and
 * any other exception is wrapped together with the original.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Licensing.Exceptions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.License;
using QuadeTra.Logging;
using JetBrains.Annotations;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.LiveStats.Hubs.Licensing.Extensions;
using QuadeTra.LiveStats.Hubs.Properties;

namespace QuadeTra.LiveStats.Hubs.Licensing
{
    public sealed class LicensingHub : Hub
    {
        /// <summary>
        /// Store of license records, looked up by key or by predicate, also used to set the active
        /// license.
        /// </summary>
        private readonly ILicenseRepository _licenseRepository;
        /// <summary>
        /// Used only by GetActiveLicense.
        /// </summary>
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        /// <summary>
        /// Fetches license content for a key as a pair: the raw license data that gets stored, and
        /// a parsed object whose fields fill the record.
        /// </summary>
        private readonly ILicenseDataService _licenseDataService;

        /// <summary>
        /// Static so one logger serves every hub instance, since SignalR creates hub instances per
        /// invocation.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<LicensingHub>();

        public LicensingHub(ILicenseRepository licenseRepository, IActiveLicenseProvider activeLicenseProvider, ILicenseDataService licenseDataService)
        {
            _licenseRepository = licenseRepository;
            _activeLicenseProvider = activeLicenseProvider;
            _licenseDataService = licenseDataService;
        }

        [UsedImplicitly]
        public async Task AddLicense(RequestMetadata c, string licenseKey)
        {
            try
            {
                if (_licenseRepository.Get(licenseKey) != null)
                    throw HubHelper.Failure(Resources.Licensing_LicenseWithProvidedKeyAlreadyAdded);

                var (licenseData, data) = await _licenseDataService.GetLicenseDataAsync(licenseKey);

                // IsAvailable takes the fetched data's IsActive flag, and Version is fixed to "v2"
                // for every record written by this hub.
                _licenseRepository.Store(new LocalStorage.License.License
                {
                    LicenseKey = data.LicenseCode,
                    Name = data.Name,
                    LicenseData = licenseData,
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    ExpiresAt = data.ExpiryDate,
                    IsAvailable = data.IsActive,
                    Version = "v2"
                });

                _logger.Notice("License {0}, with {1} matches was added", data.Name, data.Fixtures.Length);
            }
            catch (HubException e)
            {
                _logger.Error(e, "Failed to add league license.");
                throw;
            }
            catch (LicenseException e)
            {
                _logger.Error(e, "Failed to get league license.");
                throw HubHelper.Failure(Resources.Licensing_CannotGetLicenseWithProvidedKey);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to add league license.");
                throw HubHelper.Failure(Resources.Couldn_t_add_license, e);
            }
        }

        [UsedImplicitly]
        public void SetActiveLicense(RequestMetadata c, string licenseKey)
        {
            try
            {
                if (_licenseRepository.Get(licenseKey) == null)
                    throw HubHelper.Failure(Resources.Licensing_LicenseWithSpecifiedKeyNotFound);

                _licenseRepository.SetActiveLicense(licenseKey);
            }
            catch (HubException e)
            {
                _logger.Error(e, "Failed to set active license.");
                throw;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to set active license.");
                throw HubHelper.Failure(Resources.Couldn_t_set_active_license, e);
            }
        }

        [UsedImplicitly]
        public void UsePersonalLicense(RequestMetadata c)
        {
            try
            {
                var license = _licenseRepository.Get(l => l.IsPersonal);
                if (license == null)
                {
                    license = new LocalStorage.License.License
                    {
                        Name = Resources.Licensing_PersonalLicense,
                        IsPersonal = true,
                        LicenseKey = Guid.NewGuid().ToString()
                    };

                    _licenseRepository.Store(license);
                }

                _licenseRepository.SetActiveLicense(license.LicenseKey);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to activate personal license.");
                throw HubHelper.Failure(Resources.Couldn_t_activate_personal_license, e);
            }
        }

        [UsedImplicitly]
        public LicenseDetailedInfo GetActiveLicense(RequestMetadata c)
        {
            try
            {
                return _activeLicenseProvider.GetActiveLicense().ToHubModel();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get active license.");
                throw HubHelper.Failure(Resources.Couldn_t_get_active_license, e);
            }
        }

        [UsedImplicitly]
        public LicenseBaseInfo[] GetAll(RequestMetadata requestMetadata)
        {
            try
            {
                return _licenseRepository.GetAll()
                    .Select(x => x.ToHubModel<LicenseBaseInfo>()).ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get all licenses.");
                throw HubHelper.Failure(Resources.Couldn_t_get_available_licenses, e);
            }
        }

        [UsedImplicitly]
        public void DeleteLicense(RequestMetadata requestMetadata, string licenseKey)
        {
            try
            {
                var license = _licenseRepository.Get(licenseKey);
                if (license == null)
                    throw HubHelper.Failure(Resources.Licensing_LicenseWithSpecifiedKeyNotFound);

                var activeLicense = _licenseRepository.Get(l => l.IsActive);
                if (activeLicense != null && license.LicenseKey == activeLicense.LicenseKey)
                    throw HubHelper.Failure(Resources.Licensing_CannotDeleteActiveLicense);

                _licenseRepository.Delete(licenseKey);
            }
            catch (HubException e)
            {
                _logger.Error(e, "Failed to delete license.");
                throw;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to delete license.");
                throw HubHelper.Failure(Resources.Couldn_t_delete_license, e);
            }
        }

        [UsedImplicitly]
        public async Task RefreshActiveLicense(RequestMetadata requestMetadata)
        {
            var license = _licenseRepository.Get(l => l.IsActive);
            // Nothing to refresh when no license is active or the active one is personal, since a
            // personal key cannot be fetched remotely.
            if (license == null || license.IsPersonal) return;

            try
            {
                var (licenseData, data) = await _licenseDataService.GetLicenseDataAsync(license.LicenseKey);

                // IsActive is set to true so that the rebuilt record stays marked active. Every
                // field is rebuilt from the fetched data rather than merged with the old record.
                _licenseRepository.Store(new LocalStorage.License.License
                {
                    LastTimeUpdatedUtc = DateTime.UtcNow,
                    LicenseData = licenseData,
                    Name = data.Name,
                    LicenseKey = data.LicenseCode,
                    IsActive = true,
                    ExpiresAt = data.ExpiryDate,
                    IsAvailable = data.IsActive,
                    Version = "v2"
                });

                _logger.Notice("Active license {0}, with {1} matches was refreshed", data.Name, data.Fixtures.Length);
            }
            catch (LicenseException e)
            {
                _logger.Error(e, "Failed to get license.");
                throw HubHelper.Failure(Resources.Licensing_CannotGetLicenseWithProvidedKey);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to refresh active license.");
                throw HubHelper.Failure(Resources.Couldn_t_refresh_active_license, e);
            }
        }
    }
}
