using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Licensing;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing
{
    public static class LicenseRepositoryExtensions
    {
        /// <summary>
        /// The details of the active licence: a league licence is read from its stored data
        /// through the licensing client; a personal licence, no active licence or stored data the
        /// client cannot read give the personal licence details, which grant no licensed option.
        /// </summary>
        public static LicenseDetailedInfo GetActiveLicenseDetails(this ILicenseRepository licenseRepository, ILicensingClient licensingClient)
        {
            var activeLicense = licenseRepository.GetActiveLicense();
            if (activeLicense == null || activeLicense.IsPersonal)
            {
                return new PersonalLicenseInfo(activeLicense?.LicenseKey ?? "");
            }

            var license = licensingClient.GetLicense(activeLicense.LicenseKey, activeLicense.LicenseData);
            return license == null ? new PersonalLicenseInfo("") : new LicenseDetailedInfo(license);
        }
    }
}
