/*
 * Builds personal licenses without stored data: each LicenseOptionName value not excluded is
 * granted as "yes", expiry is 90 days after the current UTC time, and no matches are attached.
 * Subclasses can change the exclusion list by overriding GetExcludedLicenseOptions.
 */
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public class DefaultLicenseProvider: IDefaultLicenseProvider
    {
        protected readonly IEnumerable<LicenseOptionName> ExcludedLicenseOptions;

        public DefaultLicenseProvider()
        {
        }

        public DefaultLicenseProvider(IEnumerable<LicenseOptionName> excludedLicenseOptions)
        {
            ExcludedLicenseOptions = excludedLicenseOptions;
        }

        public Models.License GetLicense(string licenseKey, string licenseName)
        {
            // Dates are computed per call, so each call moves the expiry forward; a null name
            // becomes "No License".
            return new Models.License
            {
                IsPersonal = true,
                LicenseCode = licenseKey,
                ExpiryDate = DateTime.UtcNow.AddDays(90),
                Name = licenseName ?? "No License",
                GenerationDate = DateTime.UtcNow,
                Product = string.Empty,
                Sport = string.Empty,
                LicenseOptions = GetLicenseOptions(),
                Matches = Array.Empty<Match>()
            };
        }

        protected LicenseOption[] GetLicenseOptions()
        {
            return Enum.GetValues(typeof(LicenseOptionName)).Cast<LicenseOptionName>()
                                                   .Except(GetExcludedLicenseOptions())
                                                   .Select(val => new LicenseOption{Name = val, Value = "yes"})
                                                   .ToArray();
        }

        protected virtual IEnumerable<LicenseOptionName> GetExcludedLicenseOptions()
        {
            // With no list passed in (parameterless constructor), every enum value is excluded and
            // GetLicenseOptions returns an empty array. Passing [Tvfeed] grants every option
            // except Tvfeed.
            return (ExcludedLicenseOptions ?? Enum.GetValues(typeof(LicenseOptionName)).Cast<LicenseOptionName>());
        }
    }
}
