/*
 * Declares the callbacks the server can invoke on connected licensing clients, one per license
 * change or query result, each carrying a License, a license key or a list of licenses.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Licensing.Models;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Licensing
{
	public interface ILicensingHubClient
	{
        Task OnLicenseAdded(License license);
        Task OnActiveLicenseSet(License license);
        Task OnLicenseDeleted(string key);
        Task OnLicenseDeactivated(string key);
        Task OnActiveLicenseGot(License license);
	    Task OnAllLicensesGot(List<License> licenses);
    }
}
