/*
 * Defines the license operations; in LicenseService, results reach callers only through
 * ILicenseNotifier, never through return values.
 */
using QuadeTra.eScoresheet.Volleyball.Licensing.Serialization;

using System.Threading.Tasks;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Services
{
    public interface ILicenseService
    {
        Task AddLicense(string key);

        Task SetActiveLicense(string key);

        void DeleteLicense(string key);

        void GetActiveLicense();

        void GetAllLicenses();

        void DeactivateLicense(string key = null);

        Task RefreshActiveLicense(bool fetchRemote = true);
    }
}
