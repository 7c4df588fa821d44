/*
 * Runs one update installation and reports its progress. It waits for the running application
 * process to exit and downloads the package into the working directory. If an upgrade code is set,
 * it silently uninstalls installed bundles whose registry entries carry that code. It then either
 * launches a downloaded .exe and requests shutdown, or installs the package through the MSI
 * installer and cleans up. Progress goes out through StatusUpdated, which is raised on every
 * Status or Step assignment, on each download progress report and before each bundle uninstall.
 * RunAsync catches all exceptions, stores them in error and sets Failed, so callers learn of
 * failure only through that event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.Win32;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Processes auto update package installation
    /// </summary>
    public class InstallationProcessor:
        IInstallationProcessor
    {
        /// <summary>
        /// Directory that receives the downloaded package file.
        /// </summary>
        private readonly string workingDirPath;
        private readonly InstallationOptions installationOptions;
        private readonly IProcessorWatcher processorWatcher;
        private readonly IMsiDownloader msiDownloader;
        private readonly IMsiInstaller msiInstaller;
        private readonly IFileSystemAccessor fileSystemAccessor;

        private static readonly ILogger Logger = LoggerManager.GetLogger<InstallationProcessor>();

        /// <summary>
        /// Set only by RunAsync's catch block, and included in every event raised after that.
        /// </summary>
        private Exception error;

        private ProgressStatus status = ProgressStatus.Running;
        /// <summary>
        /// Every assignment logs and raises StatusUpdated, even when the value is unchanged, so the
        /// Running assignment at the start of RunAsync still produces an event.
        /// </summary>
        private ProgressStatus Status
        {
            get { return status; }
            set
            {
                Logger.Info("Installation Processor Status Changed: {0}", value);
                this.status = value;
                RaiseStatusUpdated();
            }
        }

        private ProgressStep step;
        /// <summary>
        /// Like Status, every assignment logs and raises StatusUpdated with zero download figures.
        /// </summary>
        private ProgressStep Step
        {
            get { return step; }
            set
            {
                Logger.Info("Installation Processor Step Changed: {0}", value);
                this.step = value;
                RaiseStatusUpdated();
            }
        }

        public event EventHandler<StatusUpdateEventArgs> StatusUpdated;

        public InstallationProcessor( string workingDirPath,InstallationOptions installationOptions, IProcessorWatcher processorWatcher,IMsiDownloader msiDownloader, IMsiInstaller msiInstaller, IFileSystemAccessor fileSystemAccessor)
        {
            this.workingDirPath = workingDirPath;
            this.installationOptions = installationOptions;
            this.processorWatcher = processorWatcher;
            this.msiDownloader = msiDownloader;
            this.msiInstaller = msiInstaller;
            this.fileSystemAccessor = fileSystemAccessor;
        }

        /// <summary>
        /// Executes main logic of installation processor
        /// </summary>
        /// <param name="cancellationToken">This command can be cancelled using this cancellation token</param>
        public async Task RunAsync(
            CancellationToken cancellationToken
            )
        {
            try
            {
                Status = ProgressStatus.Running;

                Step = ProgressStep.WaitingForOwnerToStop;
                // The download starts only after this await completes; the wait is passed a
                // two-minute timeout and the cancellation token.
                await processorWatcher.WaitForExit(installationOptions.ApplicationProcessId, TimespanExtensions.Minutes(2), cancellationToken);

                Step = ProgressStep.Downloading;
                //obtain uri and save locations for MSI file download
                var idx = installationOptions.PackageDownloadUri.LastIndexOf('/');
                // Takes the text after the last '/', so ".../pkg/Setup.msi" gives "Setup.msi";
                // with no '/', LastIndexOf returns -1 and idx + 1 = 0 keeps the whole string.
                var fileName = installationOptions.PackageDownloadUri.Substring(idx + 1);
                // The "N" format gives 32 hex digits without hyphens, e.g. "<32 hex>.Setup.msi",
                // so repeated downloads of the same name get distinct paths while the original
                // extension stays last for the .exe check below.
                var saveToFilePath = Path.Combine(this.workingDirPath, string.Format("{0:N}.{1}", Guid.NewGuid(), fileName));

                //Download MSI
                msiDownloader.ProgressChanged += this.MsiDownloaderOnProgressChanged;
                // The progress handler is attached just before this call, so download percentages
                // are reported while Step is Downloading.
                await msiDownloader.DownloadAsync(
                    saveToFilePath,
                    installationOptions.PackageDownloadUri,
                    installationOptions.PackageSizeBytes,
                    cancellationToken
                    );

                // Guid.Empty means no upgrade code, so the uninstall step is skipped; otherwise it
                // runs before both the .exe and the MSI paths.
                if (installationOptions.UpgradeCode != Guid.Empty)
                {
                    Step = ProgressStep.UninstallingExistingVersions;
                    await UninstallOldBundles(cancellationToken);
                }

                // The ToLower makes the check case-insensitive. This path skips the Installing and
                // CleaningUpData steps, leaves the downloaded file in place and ends with
                // ShutdownRequested instead of Finished.
                if (saveToFilePath.ToLower().EndsWith(".exe"))
                {
                    //If we have a bootstrapper then just start it and exit
                    if (installationOptions.IsDataClearDownRequired)
                    {
                        Logger.Info("Deleting users data folder: {0}",installationOptions.ApplicationDataFolder);
                        this.fileSystemAccessor.DeleteDirectory(installationOptions.ApplicationDataFolder);
                    }

                    // Starts the executable without waiting for it to finish.
                    Process.Start(saveToFilePath);
                    this.Status = ProgressStatus.ShutdownRequested;
                    return;
                }

                //Install MSI
                Step = ProgressStep.Installing;
                var result = await msiInstaller.InstallAsync(
                    saveToFilePath,
                    cancellationToken
                    );

                // && binds tighter than ||, so this fails when the installer has not exited or the
                // exit code is neither 0 nor 3010. For example, 3010 (success, restart required)
                // passes and 1603 fails.
                if (!result.HasExited || result.ExitCode != 0 && result.ExitCode != 3010)
                {
                    Status = ProgressStatus.Failed;
                }

                // Cleanup runs even after a failed install, so the downloaded file is always
                // deleted here, while the data folder below is kept on failure.
                Step = ProgressStep.CleaningUpData;
                //Clean up files
                fileSystemAccessor.DeleteFile(saveToFilePath);

                if (installationOptions.IsDataClearDownRequired && Status != ProgressStatus.Failed)
                {
                    Logger.Info("Deleting users data folder: {0}",installationOptions.ApplicationDataFolder);
                    this.fileSystemAccessor.DeleteDirectory(installationOptions.ApplicationDataFolder);
                }

                // Finished is set only when no earlier step marked the run Failed.
                if (Status != ProgressStatus.Failed)
                {
                    Status = ProgressStatus.Finished;
                }

            }
            catch (Exception e)
            {
                // error is assigned before Status so the Failed event carries the exception;
                // cancellation surfaces here as an exception and is reported the same way.
                error = e;
                Status = ProgressStatus.Failed;
            }
        }

        /// <summary>
        /// On 64-bit Windows both the 32-bit and 64-bit registry views are scanned, because 32-bit
        /// installers register under the redirected view. Each matching bundle's cached executable
        /// then runs with "/uninstall /quiet" one at a time, each awaited with TimeSpan.MaxValue
        /// and the token, and an event naming the product is raised before it starts.
        /// </summary>
        private async Task UninstallOldBundles(CancellationToken cancellationToken)
        {
            var itemsToUninstall = new List<KeyValuePair<string, string>>();
            if (Environment.Is64BitOperatingSystem)
            {
                FindProductBundleUninstallItems(itemsToUninstall, this.installationOptions.UpgradeCode, RegistryView.Registry32, cancellationToken);
                FindProductBundleUninstallItems(itemsToUninstall, this.installationOptions.UpgradeCode, RegistryView.Registry64, cancellationToken);
            }
            else
            {
                FindProductBundleUninstallItems(itemsToUninstall, this.installationOptions.UpgradeCode, RegistryView.Default, cancellationToken);
            }

            foreach (var itemToUninstall in itemsToUninstall)
            {
                this.RaiseStatusUpdated(itemToUninstall.Key);
                var process = Process.Start(itemToUninstall.Value, "/uninstall /quiet");
                await process.WaitForExitAsync(TimeSpan.MaxValue, cancellationToken);
            }
        }

        /// <summary>
        /// Adds to items one (display text, BundleCachePath) pair for each Uninstall subkey whose
        /// BundleUpgradeCode parses to upgradeCode and whose cache path is not blank.
        /// </summary>
        private static void FindProductBundleUninstallItems(
            ICollection<KeyValuePair<string, string>> items,
            Guid upgradeCode,
            RegistryView registryView,
            CancellationToken cancellationToken)
        {
            Logger.Debug("Scanning {0} registry for installed produt bundles ({1}) ...", registryView, upgradeCode);

            using (var localMachine = RegistryKey.OpenBaseKey(
                RegistryHive.LocalMachine, registryView
                ))
            {
                try
                {
                    using (var uninstallKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
                    {
                        if (uninstallKey == null)
                        {
                            return;
                        }

                        foreach (var productKeyName in uninstallKey.GetSubKeyNames())
                        {
                            // This check sits outside the per-key try and the outer catch handles
                            // only SecurityException, so cancellation propagates up to RunAsync.
                            cancellationToken.ThrowIfCancellationRequested();

                            using (var productKey = uninstallKey.OpenSubKey(productKeyName))
                            {
                                // Any exception while reading one product key is swallowed and
                                // only that entry is skipped.
                                try
                                {
                                    // Only a multi-string value yields string[]; a missing key, a
                                    // missing value or a single-string value skips the entry. Only
                                    // the first element is compared.
                                    if (!(productKey?.GetValue("BundleUpgradeCode") is string[] bundleUpgradeCode) || bundleUpgradeCode.Length == 0)
                                    {
                                        continue;
                                    }
                                    var bundleUpgradeCodeStr = bundleUpgradeCode[0];
                                    if (string.IsNullOrEmpty(bundleUpgradeCodeStr))
                                    {
                                        continue;
                                    }

                                    // Guid.TryParse also accepts the braced "{...}" form, so
                                    // registry values written with braces still match.
                                    if (!Guid.TryParse(bundleUpgradeCodeStr, out var bundleUpgradeCodeGuid))
                                    {
                                        continue;
                                    }

                                    if (bundleUpgradeCodeGuid != upgradeCode)
                                    {
                                        continue;
                                    }

                                    Logger.Debug("Found installed product bundle: {0}", productKeyName);

                                    var bundleCachePath = productKey.GetValue("BundleCachePath") as string;

                                    if (string.IsNullOrWhiteSpace(bundleCachePath))
                                    {
                                        Logger.Warn("Will not uninstall the bundle because bundle cache path is empty. Product Key: {0}", productKeyName);
                                        continue;
                                    }

                                    // Concatenating a missing value adds nothing, so an entry
                                    // without DisplayName yields just " " plus the version.
                                    var displayName = productKey.GetValue("DisplayName") + " " + productKey.GetValue("DisplayVersion");

                                    items.Add(new KeyValuePair<string, string>(displayName, bundleCachePath));
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
                catch (System.Security.SecurityException ex)
                {
                    // A permission failure on the Uninstall key or any product subkey ends the
                    // scan of this view, keeping items already added.
                    Logger.Error(ex, "Couldn't open Uninstall registry key due to lack of permissions.");
                }
            }
        }

        private void MsiDownloaderOnProgressChanged(object sender, FileDownloadProgressChangedEventArgs args)
        {
            // Forwards downloader progress as a status event carrying the current Status and Step.
            this.RaiseStatusUpdated(args.Percentage, args.BytesDownloaded, args.TotalBytesToDownload);
        }

        /// <summary>
        /// The handler is copied to a local so an unsubscribe between the null check and the call
        /// cannot leave it null. The uninstalling product name is always null here.
        /// </summary>
        private void RaiseStatusUpdated(int downloadPercent = 0, long bytesDownloaded = 0, long totalBytesToDownload = 0)
        {
            var handler = this.StatusUpdated;
            if (handler != null)
            {
                var args = new StatusUpdateEventArgs(
                    Status,
                    Step,
                    downloadPercent,
                    bytesDownloaded,
                    totalBytesToDownload,
                    error,
                    null);
                handler(this, args);
            }
        }
        
        /// <summary>
        /// Used only for uninstall progress, so the download figures are always zero and the
        /// product name is filled in.
        /// </summary>
        private void RaiseStatusUpdated(string uninstallingProductName)
        {
            var handler = this.StatusUpdated;
            if (handler != null)
            {
                var args = new StatusUpdateEventArgs(
                    Status,
                    Step,
                    0,
                    0,
                    0,
                    error,
                    uninstallingProductName);
                handler(this, args);
            }
        }
    }
}
