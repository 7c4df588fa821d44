/*
 * Immutable description of a release returned by the update service: its version, the package size
 * and URL chosen for this machine, and the flags and force date that decide whether the user may
 * defer it.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model
{
    public class VersionDetails
    {
        public Version Version { get; }
        public bool IsDataCleardownRequired { get; }
        public bool IsMandatory { get; }
        public DateTime? ForceUpdateAfter { get; }
        public long PackageSizeBytes { get;  }
        public String PackageDownloadUrl { get; }

        /// <summary>
        /// Parameter order differs from property order: forceUpdateAfter comes last.
        /// </summary>
        public VersionDetails(Version version, bool isDataCleardownRequired, bool isMandatory, long packageSizeBytes, string packageDownloadUrl, DateTime? forceUpdateAfter)
            => (Version, IsDataCleardownRequired, IsMandatory, PackageSizeBytes, PackageDownloadUrl, ForceUpdateAfter) = (version, isDataCleardownRequired, isMandatory, packageSizeBytes, packageDownloadUrl, forceUpdateAfter);
    }
}
