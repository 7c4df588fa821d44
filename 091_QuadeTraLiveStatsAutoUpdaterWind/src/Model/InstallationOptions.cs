/*
 * Holds the update settings handed to InstallationViewModel and InstallationProcessor. The
 * properties have no setters. FromCommandLineArguments builds it from a successful parse, turning
 * the two version strings into Version objects. ToString gives a one-line summary for logging.
 */
using CommandLine;
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    public class InstallationOptions
    {
        public string ProductId { get; }
        public string ProductDisplayName { get; }
        public string ApplicationDataFolder { get; }
        public string ApplicationExePath { get; }

        public bool IsDataClearDownRequired { get; }

        /// <summary>
        /// Version compares each component as a number, so 1.10 is greater than 1.9.
        /// </summary>
        public Version CurrentVersion { get; }

        public string PackageDownloadUri { get; }

        public Version UpdatingToVersion { get; }

        public int ApplicationProcessId { get; }

        public long PackageSizeBytes { get; }

        public Guid UpgradeCode { get; }

        /// <summary>
        /// Values are stored exactly as given, with no validation or defaults.
        /// </summary>
        public InstallationOptions(string productId, string productDisplayName, string applicationDataFolder, 
            string applicationExePath, Version currentVersion, 
            bool isDataClearDownRequired, string packageDownloadUri, Version updatingToVersion,
            int applicationProcessId, long packageSizeBytes, Guid upgradeCode)
        {
            ProductId = productId;
            ProductDisplayName = productDisplayName;
            ApplicationDataFolder = applicationDataFolder;
            ApplicationExePath = applicationExePath;
            IsDataClearDownRequired = isDataClearDownRequired;
            PackageDownloadUri = packageDownloadUri;
            CurrentVersion = currentVersion;
            UpdatingToVersion = updatingToVersion;
            ApplicationProcessId = applicationProcessId;
            PackageSizeBytes = packageSizeBytes;
            UpgradeCode = upgradeCode;
        }

        /// <summary>
        /// new Version("1.5.34") gives major 1, minor 5, build 34. A single number such as "1"
        /// throws ArgumentException, and a null string throws ArgumentNullException.
        /// </summary>
        public static InstallationOptions FromCommandLineArguments(CommandLineArguments arguments)
        {
            return new InstallationOptions(arguments.ProductId, arguments.ProductDisplayName,
                arguments.ApplicationDataFolderPath,arguments.ApplicationExePath, new Version(arguments.CurrentVersion),
                arguments.IsDataClearDownRequired,
                arguments.PackageDownloadUrl, new Version(arguments.UpdateToVersion),
                arguments.ApplicationProcessId, arguments.PackageSizeBytes, arguments.UpgradeCode);
        }

        /// <summary>
        /// The summary leaves out the process id, package size and upgrade code.
        /// </summary>
        public override string ToString() =>
            $"ProductId: {ProductId}, " +
            $"ProductName: {ProductDisplayName}, " +
            $"ApplicationDataFolder: {ApplicationDataFolder}, " +
            $"ApplicationExePath: {ApplicationExePath}, " +
            $"CurrentVersion: {CurrentVersion}, " +
            $"IsDataClearDownRequired: {IsDataClearDownRequired}, " +
            $"PackageDownloadUri: {PackageDownloadUri}, " +
            $"UpdateToVersion: {UpdatingToVersion}";
    }
}
