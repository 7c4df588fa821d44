/*
 * Fetches the newest released version from the update service and picks an installable package for
 * this machine. A release index is downloaded from the base URL and the highest version is chosen;
 * that release's own URL is then downloaded to list its packages. A ClickOnce package is preferred
 * over an MSI, each matched first on the OS bitness and then on the platform-neutral entry. The
 * result is null when the index is empty or no package fits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using QuadeTra.LiveStats.AutoUpdater.DataContracts;
using VersionDetails = QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model.VersionDetails;
using QuadeTra.LiveStats.Instrumentation;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Service;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public class AutoUpdaterService : IAutoUpdaterService
    {
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create<AutoUpdaterService>("-");

        private readonly string serviceBaseUrl;
        private readonly IVersionDetailsAccessor versionDetailsAccessor;

        public AutoUpdaterService(string serviceBaseUrl)
        {
            this.serviceBaseUrl = serviceBaseUrl;
            this.versionDetailsAccessor = new VersionDetailsAccessor();
        }

        public async Task<VersionDetails> GetLatestVersion()
        {
            // The timing scope spans both downloads and the parsing, and one WebClient serves both
            // requests in turn.
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(null, nameof(GetLatestVersion))))
            using (var wc = new WebClient())
            {

                ICollection<QuadeTra.LiveStats.AutoUpdater.DataContracts.VersionDetails> versions;
                using (var stream = new MemoryStream(await wc.DownloadDataTaskAsync(serviceBaseUrl), false))
                using (var reader = new StreamReader(stream))
                {
                    versions = versionDetailsAccessor.LoadReleasedVersions(reader);
                }

                // Versions are sorted descending, so FirstOrDefault gives the highest; an empty
                // list gives null.
                var latestVersion = versions.OrderByDescending(v => v.Version).FirstOrDefault();

                if (latestVersion == null)
                {
                    return null;
                }

                ICollection<QuadeTra.LiveStats.AutoUpdater.DataContracts.PackageDetails> packages;
                using (var stream = new MemoryStream(await wc.DownloadDataTaskAsync(latestVersion.Url), false))
                using (var reader = new StreamReader(stream))
                {
                    packages = versionDetailsAccessor.LoadVersionContents(reader);
                }

                // Only the OS bitness decides the platform, not the bitness of the running
                // process.
                var platform = Environment.Is64BitOperatingSystem ? PackagePlatform.X64 : PackagePlatform.X86;
                // Example: with packages Msi/X64 and Clickonce/Any on a 64-bit OS, FindPackage
                // returns Clickonce/Any, and the exact-platform MSI is never considered.
                var package = FindPackage(packages, platform, PackageType.Clickonce);

                if (package == null)
                {
                    package = FindPackage(packages, platform, PackageType.Msi);
                }

                if (package == null)
                {
                    return null;
                }

                return new VersionDetails(latestVersion.Version, latestVersion.IsDataCleardownRequired, latestVersion.IsMandatory, package.FileSize, package.Url, latestVersion.ForceUpdateAfterUtc);
            }
        }

        private static PackageDetails FindPackage(ICollection<PackageDetails> packages, PackagePlatform platform, PackageType packageType)
        {

            var package = packages.FirstOrDefault(p => p.PackageType == packageType && p.Platform == platform);

            // The platform != Any test skips a second, identical search when the caller already
            // asked for Any.
            if (package == null && platform != PackagePlatform.Any)
            {
                package = packages.FirstOrDefault(p => p.PackageType == packageType && p.Platform == PackagePlatform.Any);
            }

            return package;
        }

    }
}
