/*
 * Finds downloadable releases by fetching a JSON release list from a URL, picking the highest
 * version and then fetching that version's package list from its own URL to choose a package for
 * the current OS bitness. Application releases come from the service base URL and updater
 * (bootstrapper) releases from a separate URL, optionally limited to a version range. Both lookups
 * flow through the same steps, GetReleasedVersions, FindLatestVersion, GetVersionPackages,
 * FindPackage and GetVersionDetails, and return null when no version or package matches. Each call
 * starts fresh downloads, with no cached state.
 */
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.DataContracts;
using QuadeTra.LiveStats.AutoUpdater.Service;
using QuadeTra.LiveStats.Instrumentation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using VersionDetails = QuadeTra.LiveStats.AutoUpdater.Client.Model.VersionDetails;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public class AutoUpdaterService : IAutoUpdaterService
    {
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<AutoUpdaterService>("-");
        private readonly string _serviceBaseUrl;
        private readonly string _updaterBootstrapperUrl;
        private readonly IVersionDetailsAccessor _versionDetailsAccessor;

        public AutoUpdaterService(string serviceBaseUrl, string updaterBootstrapperUrl)
        {
            _serviceBaseUrl = serviceBaseUrl;
            _updaterBootstrapperUrl = updaterBootstrapperUrl;
            _versionDetailsAccessor = new VersionDetailsAccessor();
        }

        /// <summary>
        /// Returns null when the release list is empty or no suitable package exists, so callers
        /// must treat null as "nothing to install" rather than as an error.
        /// </summary>
        public async Task<VersionDetails> GetLatestVersion()
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                // Find latest version.
                var versions = await this.GetReleasedVersions(_serviceBaseUrl);
                var latestVersion = FindLatestVersion(versions);
                if (latestVersion == null)
                    return null;

                // Find proper package for the version.
                var packages = await this.GetVersionPackages(latestVersion);
                var packagePlatform = Environment.Is64BitOperatingSystem ? PackagePlatform.X64 : PackagePlatform.X86;
                // The Application package is preferred, and Full is the fallback. Each lookup also
                // falls back to a platform-neutral package, so on 64-bit with [Full/X64,
                // Application/Any] this picks Application/Any.
                var packageDetails = FindPackage(packages, packagePlatform, PackageType.Application)
                                        ?? FindPackage(packages, packagePlatform, PackageType.Full);
                if (packageDetails == null)
                    return null;

                // Make client-facing objects by merging version details with package details.
                return GetVersionDetails(latestVersion, packageDetails);
            }
        }

        /// <summary>
        /// Maps every released version without fetching package lists, so the returned details
        /// carry a size of 0 and an empty download URL. They are suitable for listing releases but
        /// not for downloading.
        /// </summary>
        public async Task<VersionDetails[]> GetReleasedVersions()
        {
            var versions = await GetReleasedVersions(_serviceBaseUrl);
            return versions.Select(v => new VersionDetails(v.Version, v.IsDataCleardownRequired, v.IsMandatory, 0, string.Empty, v.ForceUpdateAfterUtc, v.UpdaterMinVersion, v.UpdaterMaxVersion)
            {
                ReleaseVersion = v.SemanticVersion
            }).ToArray();
        }

        /// <summary>
        /// Orders by version rather than by list position, so the feed may be in any order. An
        /// empty sequence yields null.
        /// </summary>
        private static DataContracts.VersionDetails FindLatestVersion(IEnumerable<DataContracts.VersionDetails> versions)
        {
            return versions.OrderByDescending(v => v.Version).FirstOrDefault();
        }

        /// <summary>
        /// Keeps updater versions in the half-open range [minVersion, maxVersion). For example, min
        /// 2.0 and max 3.0 keep 2.5 but drop 3.0. A null bound leaves that side open.
        /// </summary>
        public async Task<VersionDetails> GetLatestUpdaterVersion(Version minVersion, Version maxVersion)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                // Find latest version.
                IEnumerable<DataContracts.VersionDetails> versions = await this.GetReleasedVersions(_updaterBootstrapperUrl);

                if (minVersion != null)
                {
                    // The downloaded versions pass through the same Normalize call inside
                    // GetReleasedVersions, so both sides of the comparison have gone through it.
                    var qualifiedMinVersion = minVersion.Normalize();
                    versions = versions.Where(v => v.Version >= qualifiedMinVersion);
                } 
                if (maxVersion != null)
                {
                    var qualifiedMaxVersion = maxVersion.Normalize();
                    versions = versions.Where(v => v.Version < qualifiedMaxVersion);
                }

                // The Where filters are deferred and only run here, against the already downloaded
                // list.
                var latestVersion = FindLatestVersion(versions);
                if (latestVersion == null)
                    return null;

                // Find proper package for the version.
                var packages = await this.GetVersionPackages(latestVersion);
                var packagePlatform = Environment.Is64BitOperatingSystem ? PackagePlatform.X64 : PackagePlatform.X86;
                // The updater uses only the bootstrapper package type, with no Full fallback,
                // unlike GetLatestVersion.
                var packageDetails = FindPackage(packages, packagePlatform, PackageType.BoostrapperForApp);
                if (packageDetails == null)
                    return null;

                // Make client-facing objects by merging version details with package details.
                return GetVersionDetails(latestVersion, packageDetails);
            }
        }

        /// <summary>
        /// Merges the version metadata with the chosen package's size and URL into the client
        /// model. ReleaseVersion comes from the release's SemanticVersion.
        /// </summary>
        private static VersionDetails GetVersionDetails(DataContracts.VersionDetails latestVersion, PackageDetails package)
        {
            return new VersionDetails(
                latestVersion.Version,
                latestVersion.IsDataCleardownRequired,
                latestVersion.IsMandatory,
                package.FileSize,
                package.Url,
                latestVersion.ForceUpdateAfterUtc,
                latestVersion.UpdaterMinVersion,
                latestVersion.UpdaterMaxVersion)
                {
                    ReleaseVersion = latestVersion.SemanticVersion
                };
        }

        /// <summary>
        /// Each release entry points to its own package list, so selecting a version costs a second
        /// download after the release list.
        /// </summary>
        private async Task<ICollection<PackageDetails>> GetVersionPackages(DataContracts.VersionDetails versionDetails)
        {
            using (var webClient = new WebClient())
            {
                // Download content and load.
                var content = await webClient.DownloadDataTaskAsync(versionDetails.Url);
                using (var memoryStream = new MemoryStream(content, writable: false))
                using (var streamReader = new StreamReader(memoryStream))
                    return _versionDetailsAccessor.LoadVersionContents(streamReader);
            }
        }

        /// <summary>
        /// Downloads the whole body into memory before parsing. Download or parse failures
        /// propagate to the caller as exceptions.
        /// </summary>
        private async Task<ICollection<DataContracts.VersionDetails>> GetReleasedVersions(string releaseJsonUrl)
        {
            using (var webClient = new WebClient())
            {
                // Download content and load.
                var content = await webClient.DownloadDataTaskAsync(releaseJsonUrl);
                using (var memoryStream = new MemoryStream(content, writable: false))
                using (var streamReader = new StreamReader(memoryStream))
                {
                    var versions = _versionDetailsAccessor.LoadReleasedVersions(streamReader);
                    // Each entry's Version is rewritten in place before it is returned, so all
                    // callers sort and compare on the normalized form.
                    foreach (var version in versions)
                        version.Version = version.Version.Normalize();
                    return versions;
                }
            }
        }

        /// <summary>
        /// An exact platform match is tried first. Only if none exists is a package marked Any
        /// accepted, and when Any itself is requested the second search is skipped because it would
        /// repeat the first.
        /// </summary>
        private static PackageDetails FindPackage(ICollection<PackageDetails> packages, PackagePlatform platform, PackageType packageType)
        {
            var package = packages.FirstOrDefault(p => p.PackageType == packageType && p.Platform == platform);
            if (package == null && platform != PackagePlatform.Any)
                package = packages.FirstOrDefault(p => p.PackageType == packageType && p.Platform == PackagePlatform.Any);
            return package;
        }
    }
}
