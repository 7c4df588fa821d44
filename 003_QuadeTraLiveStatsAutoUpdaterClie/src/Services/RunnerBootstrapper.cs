/*
 * Makes sure the local auto-updater runner matches the newest updater build allowed by an
 * application release, and returns the runner's path. It asks the auto-updater service for the
 * latest updater version within the release's min/max bounds and compares it with the assembly
 * version of the runner on disk. If the versions differ, it clears the runner directory, downloads
 * the zip there and extracts it. A bootstrapping popup shows status and download percentage
 * throughout and is closed when the method ends. Cancellation returns null, while other failures
 * propagate.
 */
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public class RunnerBootstrapper : RunnerBootstrapperBase
    {
        private readonly IAutoUpdaterService autoUpdaterService;
        private readonly IViewLauncher viewLauncher;
        private readonly IFileDownloader fileDownloader;

        public RunnerBootstrapper(IAutoUpdaterService autoUpdaterService, IViewLauncher viewLauncher, IFileDownloader fileDownloader, string runnerExecutableName)
            : base(runnerExecutableName)
        {
            this.autoUpdaterService = autoUpdaterService;
            this.viewLauncher = viewLauncher;
            this.fileDownloader = fileDownloader;
        }

        /// <summary>
        /// This overload cancels through the popup's own token, so the user's cancel in the view
        /// stops the download.
        /// </summary>
        public override async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails)
        {
            // Show the UI to indicate bootstrapping.
            var viewModel = this.viewLauncher.ShowBootstrappingRunner(applicationDetails);
            return await this.BootstrapRunner(applicationDetails, availableVersionDetails, viewModel, viewModel.CancellationToken);
        }

        /// <summary>
        /// This overload uses the caller's token in place of the popup's token.
        /// </summary>
        public override async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails, CancellationToken cancellationToken)
        {
            var viewModel = this.viewLauncher.ShowBootstrappingRunner(applicationDetails);
            return await this.BootstrapRunner(applicationDetails, availableVersionDetails, viewModel, cancellationToken);
        }

        private async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails, IRunnerBootstrapViewModel viewModel, CancellationToken cancellationToken)
        {
            // Download percentages such as 42 are shown as "42%". The handler is attached to the
            // shared downloader and must be detached in finally so repeated calls do not stack
            // handlers.
            var progressHandler = new EventHandler<FileDownloadProgressChangedEventArgs>((sender, e) => viewModel.Progress = e.Percentage + "%");

            this.fileDownloader.ProgressChanged += progressHandler;
            try
            {
                Logger.Info("Calling auto updater service to see if there is a new updater runner version available. {0}", applicationDetails);
                viewModel.Progress = "Waiting";
                viewModel.StatusMessage = "Checking available version...";

                // The bounds come from the application release being installed, so the chosen
                // runner is one that release declares compatible. A null result aborts with an
                // exception that is not caught below.
                var latestFullVersion = await this.autoUpdaterService.GetLatestUpdaterVersion(
                    availableVersionDetails.UpdaterMinVersion,
                    availableVersionDetails.UpdaterMaxVersion);
                if (latestFullVersion == null)
                    throw new Exception("Auto-Updater is not available for download.");

                Logger.Info("Latest Auto-Updater Runner version applicable for this update: {0}.", latestFullVersion.Version);
                var runnerPath = this.GetRunnerPath();
                var currentVersion = this.GetCurrentVersion();

                if (currentVersion == null)
                {
                    Logger.Info("Auto-Updater Runner is not available locally.");
                }
                else if (currentVersion == latestFullVersion.Version)
                {
                    Logger.Info("Locally availalbe Auto-Updater Runner is up to date.");
                    return runnerPath;
                }

                Logger.Info("Locally available Auto-Updater Runner version {0} is outdated.", currentVersion);

                Logger.Info("Downloading Auto-Updater Runner version {0}...", latestFullVersion.Version);
                viewModel.StatusMessage = "Downloading Updater...";

                // Ensure the target directory is clean.
                var runnerDirectoryPath = GetRunnerDirectoryPath();
                // Clearing removes the previous runner, so from here on a failure leaves no usable
                // runner on disk until a later call succeeds.
                CreateOrClearDirectory(runnerDirectoryPath);

                // Download the package.
                var packageFilename = string.Format("{0}.{1}.zip", AutoUpdaterDirectoryName, latestFullVersion.Version);
                var packageFilePath = Path.Combine(runnerDirectoryPath, packageFilename);
                await fileDownloader.DownloadAsync(packageFilePath, latestFullVersion.PackageDownloadUrl, latestFullVersion.PackageSizeBytes, cancellationToken);

                // Extract to target directory.
                await Task.Run(() =>
                {
                    try
                    {
                        ZipFile.ExtractToDirectory(packageFilePath, runnerDirectoryPath);
                    }
                    finally
                    {
                        // The zip is deleted even when extraction fails, so only extracted files
                        // remain in the runner directory.
                        File.Delete(packageFilePath);
                    }
                }, cancellationToken);

                return runnerPath;
            }
            catch (OperationCanceledException ex)
            {
                RunnerBootstrapperBase.Logger.Error(ex, "Bootstrapping Updater was cancelled by user.");
                return null;
            }
            finally
            {
                this.fileDownloader.ProgressChanged -= progressHandler;
                viewModel.ClosePopup();
            }
        }
    }
}
