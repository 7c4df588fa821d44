/*
 * Exposes license operations to SignalR clients and forwards each one, with its key, to the
 * injected ILicenseService. Every method accepts a RequestMetadata parameter, but none of them
 * reads it. No method returns data to the caller: GetActiveLicense and GetAllLicenses only invoke
 * the service. The matching results have their own client callbacks, OnActiveLicenseGot and
 * OnAllLicensesGot, which LicensingHubBroadcaster can push.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Licensing.Services;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Licensing
{
    public class LicensingHub : Hub<ILicensingHubClient>
    {
        private readonly ILicenseService _licenseService;

        public LicensingHub(ILicenseService licenseService)
        {
            _licenseService = licenseService;
        }

        public async Task AddLicense(RequestMetadata requestMetadata, string key)
        {
            try
            {
                await _licenseService.AddLicense(key);
            }
            catch(Exception e)
            {
                // Any service exception is rethrown as a hub failure built from a localized
                // message, with the original exception passed along.
                throw HubHelper.Failure(UiResources.LicensingHub_ErrorOnLicenseAdd, e);
            }
        }

        public async Task SetActiveLicense(RequestMetadata requestMetadata, string key)
        {
            try
            {
                await _licenseService.SetActiveLicense(key);
            }
            catch (Exception e)
            {
                throw HubHelper.Failure(UiResources.LicensingHub_ErrorOnActiveLicenseSet, e);
            }
        }

        public void DeleteLicense(RequestMetadata requestMetadata, string key)
        {
            try
            {
                _licenseService.DeleteLicense(key);
            }
            catch (Exception e)
            {
                throw HubHelper.Failure(UiResources.LicensingHub_ErrorOnLicenseDelete, e);
            }
        }

        /// <summary>
        /// Unlike the three methods above, this method and the two after it have no try/catch, so
        /// their exceptions reach SignalR without being wrapped.
        /// </summary>
        public void DeactivateLicense(RequestMetadata requestMetadata, string key)
        {
            _licenseService.DeactivateLicense(key);
        }

        public void GetActiveLicense(RequestMetadata requestMetadata)
        {
            _licenseService.GetActiveLicense();
        }

        public void GetAllLicenses(RequestMetadata requestMetadata)
        {
            _licenseService.GetAllLicenses();
        }
    }
}
