/*
 * Ensures the local updater runner matches the runner version the update service reports for a
 * target version's updater bounds, without any UI. It asks the service for that version, compares
 * it with the local one, and either returns the existing runner path or downloads the zip package
 * into the runner directory, extracts it there and deletes the zip. Cancellation yields null;
 * other failures propagate.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.IO.Compression;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public class RunnerBootstrapperWithoutViewLauncher : RunnerBootstrapperBase
    {
        readonly IAutoUpdaterService autoUpdaterService;
        readonly IFileDownloader fileDownloader;

        public RunnerBootstrapperWithoutViewLauncher(IAutoUpdaterService autoUpdaterService, IFileDownloader fileDownloader, string runnerExecutableName) : base(runnerExecutableName)
        {
            this.autoUpdaterService = autoUpdaterService;
            this.fileDownloader = fileDownloader;
        }

        public override async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails)
        {
            // Delegates with CancellationToken.None, so no caller-driven cancellation is possible
            // here.
            return await BootstrapRunner(applicationDetails, availableVersionDetails, CancellationToken.None);
        }

        public override async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails, CancellationToken cancellationToken)
        {
            try
            {
                Logger.Info("Calling auto updater service to see if there is a new updater runner version available. {0}", applicationDetails);
                var latestUpdaterVersion = await autoUpdaterService.GetLatestUpdaterVersion(availableVersionDetails.UpdaterMinVersion, availableVersionDetails.UpdaterMaxVersion);

                if (latestUpdaterVersion == null)
                    throw new Exception("Auto-Updater is not available for download.");

                Logger.Info("Latest Auto-Updater Runner version applicable for this update: {0}.", latestUpdaterVersion.Version);

                var runnerPath = GetRunnerPath();
                var currentRunnerVersion = GetCurrentVersion();
               
                if (currentRunnerVersion == null)
                {
                    Logger.Info("Auto-Updater Runner is not available locally.");
                }
                else if (currentRunnerVersion == latestUpdaterVersion.Version)
                {
                    Logger.Info("Locally availalbe Auto-Updater Runner is up to date.");
                    return runnerPath;
                }

                // Reached both when no local runner exists and when versions differ in either
                // direction; only exact equality skips the download.
                Logger.Info("Locally available Auto-Updater Runner version {0} is outdated.", currentRunnerVersion);
                Logger.Info("Downloading Auto-Updater Runner version {0}...", latestUpdaterVersion.Version);

                string runnerDirectoryPath = GetRunnerDirectoryPath();
                CreateOrClearDirectory(runnerDirectoryPath);
                string packageFileName = $"{AutoUpdaterDirectoryName}.{latestUpdaterVersion.Version}.zip";
                string packageFilePath = Path.Combine(runnerDirectoryPath, packageFileName);

                await fileDownloader.DownloadAsync(packageFilePath, latestUpdaterVersion.PackageDownloadUrl, latestUpdaterVersion.PackageSizeBytes, cancellationToken);

                // The token only stops extraction from starting; once running it completes, and
                // the finally deletes the zip whether extraction succeeds or throws.
                await Task.Run(() => {
                    try
                    {
                        ZipFile.ExtractToDirectory(packageFilePath, runnerDirectoryPath);
                    }
                    finally
                    {
                        File.Delete(packageFilePath);
                    }
                }, cancellationToken);

                return runnerPath;
            }
            catch (OperationCanceledException operationCanceledException)
            {
                Logger.Error(operationCanceledException, "Bootstrapping Updater was cancelled by user.");
                return null;
            }
        }
    }
}
