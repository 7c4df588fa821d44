/*
 * Makes sure a current copy of the auto-updater runner executable exists under the local
 * application data folder and returns its path. It asks the auto-updater service for the newest
 * runner within the version range the target release allows. It compares that with the assembly
 * version of the local executable and downloads and extracts a new package only when they differ
 * or no local copy can be read. Cancellation returns null instead of throwing, while every other
 * failure reaches the caller.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Server
{
    public class RunnerBootstrapper : IRunnerBootstrapper
    {
        private const string AutoUpdaterDirectoryName = "LiveStats.AutoUpdater";
        /// <summary>
        /// Logs under the AutoUpdater client's logger type, not this class.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<AutoUpdater.Client.AutoUpdater>();

        private readonly IAutoUpdaterService _autoUpdaterService;
        private readonly IFileDownloader _fileDownloader;
        private readonly string _runnerExecutableName;

        public RunnerBootstrapper(IAutoUpdaterService autoUpdaterService, IFileDownloader fileDownloader, string runnerExecutableName)
        {
            _autoUpdaterService = autoUpdaterService;
            _fileDownloader = fileDownloader;
            _runnerExecutableName = runnerExecutableName;
        }

        /// <summary>
        /// Returns path to the downloaded runner
        /// </summary>
        public Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails)
            => BootstrapRunner(applicationDetails, availableVersionDetails, CancellationToken.None);

        /// <summary>
        /// A null result means the work was cancelled. ServerAutoUpdater treats that as "do not
        /// update".
        /// </summary>
        public async Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails, CancellationToken cancellationToken)
        {
            try
            {
                _logger.Info("Calling auto updater service to see if there is a new updater runner version available. {0}", applicationDetails);
                // Asks for the newest runner within the updater minimum and maximum versions
                // carried by the release being installed.
                var latestUpdaterVersion = await _autoUpdaterService.GetLatestUpdaterVersion(availableVersionDetails.UpdaterMinVersion, availableVersionDetails.UpdaterMaxVersion);
                if (latestUpdaterVersion == null)
                {
                    throw new Exception("Auto-Updater is not available for download.");
                }

                _logger.Info("Latest Auto-Updater Runner version applicable for this update: {0}.", latestUpdaterVersion.Version);

                var runnerPath = GetRunnerPath();
                var currentVersion = GetCurrentVersion();
                if (currentVersion == null)
                {
                    _logger.Info("Auto-Updater Runner is not available locally.");
                }
                else if (currentVersion == latestUpdaterVersion.Version)
                {
                    _logger.Info("Locally availalbe Auto-Updater Runner is up to date.");
                    return runnerPath;
                }

                _logger.Info("Locally available Auto-Updater Runner version {0} is outdated.", currentVersion);
                _logger.Info("Downloading Auto-Updater Runner version {0}...", latestUpdaterVersion.Version);

                var runnerDirectoryPath = GetRunnerDirectoryPath();
                // Empties, or creates, the whole runner folder so no files from an older runner
                // remain beside the new extraction.
                ClearDirectory(runnerDirectoryPath);

                // For example, version 2.1.0 gives "LiveStats.AutoUpdater.2.1.0.zip", saved inside
                // the runner folder itself.
                var packageFileName = $"{AutoUpdaterDirectoryName}.{latestUpdaterVersion.Version}.zip";
                var packageFilePath = Path.Combine(runnerDirectoryPath, packageFileName);
                var token = cancellationToken;

                await _fileDownloader.DownloadAsync(packageFilePath, latestUpdaterVersion.PackageDownloadUrl, latestUpdaterVersion.PackageSizeBytes, token);

                // Extraction runs off the calling thread. The finally block deletes the zip
                // whether extraction succeeds or fails, so only the extracted files stay.
                await Task.Run(() =>
                {
                    try
                    {
                        ZipFile.ExtractToDirectory(packageFilePath, runnerDirectoryPath);
                    }
                    finally
                    {
                        File.Delete(packageFilePath);
                    }
                }, token);

                return runnerPath;
            }
            catch (OperationCanceledException ex)
            {
                _logger.Error(ex, "Bootstrapping Updater was cancelled by user.");
                return null;
            }
        }

        /// <summary>
        /// A missing folder is created and left empty. An existing one loses all files and,
        /// recursively, all subfolders, but the folder itself is kept.
        /// </summary>
        private static void ClearDirectory(string directoryPath)
        {
            var directoryInfo = new DirectoryInfo(directoryPath);
            if (directoryInfo.Exists == false)
            {
                directoryInfo.Create();
                return;
            }

            foreach (var file in directoryInfo.GetFiles())
            {
                file.Delete();
            }

            foreach (var subDirectory in directoryInfo.GetDirectories())
            {
                subDirectory.Delete(true);
            }
        }

        /// <summary>
        /// Returns null when the executable is missing or its assembly version can't be read, so
        /// both cases count as needing a download.
        /// </summary>
        private Version GetCurrentVersion()
        {
            var runnerPath = GetRunnerPath();
            if (File.Exists(runnerPath) == false)
            {
                return null;
            }

            try
            {
                return AssemblyName.GetAssemblyName(runnerPath).Version;
            }
            catch (Exception ex)
            {
                _logger.Notice(ex, "Couldn't get auto-updater runner version.");
                return null;
            }
        }

        private string GetRunnerPath()
        {
            return Path.Combine(GetRunnerDirectoryPath(), _runnerExecutableName);
        }

        /// <summary>
        /// Resolves to LocalApplicationData\QuadeTra\LiveStats.AutoUpdater for the current user,
        /// whatever the runner's file name.
        /// </summary>
        private static string GetRunnerDirectoryPath()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "QuadeTra",
                AutoUpdaterDirectoryName);
        }
    }
}
