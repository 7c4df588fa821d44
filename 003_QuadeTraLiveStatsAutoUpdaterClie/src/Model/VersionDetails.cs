/*
 * Mostly read-only description of one published package version: its version, cleardown and
 * mandatory flags, optional forced-update deadline, package size and download location, and the
 * updater runner version range it needs. Both constructors normalise the version so it carries a
 * revision, and they differ only in whether ReleaseVersion is set; ReleaseVersion also stays
 * settable afterwards.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Model
{
    public class VersionDetails
    {
        public Version Version { get; }

        public string ReleaseVersion { get; set; }

        public bool IsDataCleardownRequired { get; }

        public bool IsMandatory { get; }

        public DateTime? ForceUpdateAfter { get; }

        public long PackageSizeBytes { get; }

        public string PackageDownloadUrl { get; }

        public Version UpdaterMinVersion { get; }

        public Version UpdaterMaxVersion { get; }

        /// <summary>
        /// UpdaterMinVersion and UpdaterMaxVersion stay null when omitted; the runner bootstrapper
        /// passes them as they are to the service's updater lookup.
        /// </summary>
        public VersionDetails(Version version, bool isDataCleardownRequired, bool isMandatory, long packageSizeBytes, string packageDownloadUrl, DateTime? forceUpdateAfter, Version updaterMinVersion = null, Version updaterMaxVersion = null)
        {
            Version = AddDefaultRevision(version);
            IsDataCleardownRequired = isDataCleardownRequired;
            IsMandatory = isMandatory;
            PackageSizeBytes = packageSizeBytes;
            PackageDownloadUrl = packageDownloadUrl;
            ForceUpdateAfter = forceUpdateAfter;
            UpdaterMinVersion = updaterMinVersion;
            UpdaterMaxVersion = updaterMaxVersion;
        }

        public VersionDetails(Version version, bool isDataCleardownRequired, bool isMandatory, long packageSizeBytes, string packageDownloadUrl, string releaseVersion, DateTime? forceUpdateAfter, Version updaterMinVersion = null, Version updaterMaxVersion = null)
        {
            Version = AddDefaultRevision(version);
            ReleaseVersion = releaseVersion;
            IsDataCleardownRequired = isDataCleardownRequired;
            IsMandatory = isMandatory;
            PackageSizeBytes = packageSizeBytes;
            PackageDownloadUrl = packageDownloadUrl;
            ForceUpdateAfter = forceUpdateAfter;
            UpdaterMinVersion = updaterMinVersion;
            UpdaterMaxVersion = updaterMaxVersion;
        }

        private static Version AddDefaultRevision(Version version)
        {
            if (version.Revision == -1)
            {
                return new  Version(version.Major, version.Minor, version.Build, 0);
            }

            return version;
        }
    }
}
