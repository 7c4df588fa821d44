/*
 * Implements the in-app update for the server. It asks the auto-updater service for the latest
 * version, makes sure a matching runner is on disk, starts the runner, and then ends this process.
 * All calls block on their tasks with .Result, so service failures come out wrapped in
 * AggregateException.
 */
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update;

namespace QuadeTra.LiveStats.Basketball.Server
{
    public class ServerAutoUpdater : IInAppAutoUpdater
    {
        private readonly ApplicationDetails _applicationDetails;
        private readonly IAutoUpdaterService _autoUpdaterService;
        private readonly IAutoUpdaterProcessLauncher _autoUpdaterProcessLauncher;
        private readonly IRunnerBootstrapper _runnerBootstrapper;
        private readonly IApplicationShutdown _applicationShutdown;

        public ServerAutoUpdater(
            ApplicationDetails applicationDetails,
            IAutoUpdaterService autoUpdaterService,
            IAutoUpdaterProcessLauncher autoUpdaterProcessLauncher,
            IRunnerBootstrapper runnerBootstrapper,
            IApplicationShutdown applicationShutdown)
        {
            _applicationDetails = applicationDetails;
            _autoUpdaterService = autoUpdaterService;
            _autoUpdaterProcessLauncher = autoUpdaterProcessLauncher;
            _runnerBootstrapper = runnerBootstrapper;
            _applicationShutdown = applicationShutdown;
        }

        public VersionDetails GetAvailableVersion()
        {
            return _autoUpdaterService.GetLatestVersion().Result;
        }

        /// <summary>
        /// Fetches the latest version again instead of reusing an earlier GetAvailableVersion
        /// result.
        /// </summary>
        public void Update()
        {
            var availableVersion = _autoUpdaterService.GetLatestVersion().Result;

            var runnerExecutablePath = _runnerBootstrapper.BootstrapRunner(_applicationDetails, availableVersion).Result;

            // A null path comes from a cancelled bootstrap. Returning here leaves the application
            // running with no update.
            if (runnerExecutablePath == null)
            {
                return;
            }

            _autoUpdaterProcessLauncher.StartProcess(runnerExecutablePath, _applicationDetails, availableVersion);

            // Shutdown comes only after the runner process has been started, because
            // Environment.Exit ends this process at once.
            _applicationShutdown.Shutdown();
        }
    }
}
