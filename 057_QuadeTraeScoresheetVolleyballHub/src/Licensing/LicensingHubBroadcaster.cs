/*
 * Implements ILicenseNotifier by turning each notification into the matching ILicensingHubClient
 * callback, which it hands to CallOnClients from the HubBroadcaster base. It works through the
 * injected IHubContext rather than a hub instance, so it can send notifications outside any hub
 * method call.
 */
using QuadeTra.eScoresheet.Volleyball.Licensing.Models;
using QuadeTra.eScoresheet.Volleyball.Licensing.Notifiers;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Licensing
{
    public class LicensingHubBroadcaster : HubBroadcaster<LicensingHub, ILicensingHubClient>, ILicenseNotifier
    {
        public LicensingHubBroadcaster(IHubContext<LicensingHub, ILicensingHubClient> context) : base(context)
        {
        }

        public void NotifyLicenseAdded(License license)
        {
            CallOnClients(c => c.OnLicenseAdded(license));
        }

        public void NotifyActiveLicenseSet(License license)
        {
            CallOnClients(c => c.OnActiveLicenseSet(license));
        }

        public void NotifyLicenseDeleted(string key)
        {
            CallOnClients(c => c.OnLicenseDeleted(key));
        }

        public void NotifyLicenseDeactivated(string key)
        {
            CallOnClients(c => c.OnLicenseDeactivated(key));
        }

        public void NotifyActiveLicenseGot(License license)
        {
            CallOnClients(c => c.OnActiveLicenseGot(license));
        }

        /// <summary>
        /// The whole list goes out in one callback, so clients receive every license in a single
        /// message.
        /// </summary>
        public void NotifyAllLicensesGot(System.Collections.Generic.List<License> licenses)
        {
            CallOnClients(c => c.OnAllLicensesGot(licenses));
        }
    }
}
