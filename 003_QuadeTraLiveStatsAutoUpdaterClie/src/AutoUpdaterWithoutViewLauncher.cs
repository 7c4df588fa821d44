/*
 * Updates without any user interface: GetAvailableVersion fetches the latest version and applies
 * the base-class policy adjustment. Update then bootstraps the runner, launches the updater
 * process and shuts the application down, in that order. Every failure, including cancellation, is
 * only logged. CheckAndUpdate throws NotSupportedException, so callers of this variant must use
 * Update.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;

namespace QuadeTra.LiveStats.AutoUpdater.Client
{
	public class AutoUpdaterWithoutViewLauncher : AutoUpdaterBase, IAutoUpdater
	{
		private readonly IAutoUpdaterProcessLauncher _autoUpdaterProcessLauncher;
		private readonly IRunnerBootstrapper _runnerBootstrapper;
		private readonly IApplicationShutdown _applicationShutdown;

		public AutoUpdaterWithoutViewLauncher(ApplicationDetails applicationDetails, IAutoUpdaterService autoUpdaterService,
												IAutoUpdaterProcessLauncher autoUpdaterProcessLauncher, IRunnerBootstrapper runnerBootstrapper, IApplicationShutdown applicationShutdown)
			: base(applicationDetails, autoUpdaterService)
		{
			_autoUpdaterProcessLauncher = autoUpdaterProcessLauncher;
			_runnerBootstrapper = runnerBootstrapper;
			_applicationShutdown = applicationShutdown;
		}

		public async Task Update(System.Threading.CancellationToken cancellationToken)
		{
			// Unlike AutoUpdater.Update, the version lookup sits inside the try, and nothing is
			// shown to the user on failure.
			try
			{
				var availableVersionDetails = await GetAvailableVersion();
				var runnerLocation = await _runnerBootstrapper.BootstrapRunner(ApplicationDetails, availableVersionDetails, cancellationToken);
				_autoUpdaterProcessLauncher.StartProcess(runnerLocation, ApplicationDetails, availableVersionDetails);
				_applicationShutdown.Shutdown();
			}
			catch (OperationCanceledException oce)
			{
				Logger.Error(oce, "Bootstrapping updater was cancelled by user.");
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to launch auto-updater.");
			}
		}

		public async Task<VersionDetails> GetAvailableVersion()
		{
			VersionDetails versionDetails = null;

			try
			{
				Logger.Info("Calling auto updater service to see if there is a new version available. {0}", ApplicationDetails);
				versionDetails = await AutoUpdaterService.GetLatestVersion();
				// Shares the try with the lookup: a lookup failure returns null, while a failure
				// here returns the unadjusted details.
				versionDetails = await AdjustVersionPolicies(versionDetails);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to contact application updater service.");
			}
			return versionDetails;
		}

		public Task CheckAndUpdate()
		{
			throw new NotSupportedException();
		}
	}
}
