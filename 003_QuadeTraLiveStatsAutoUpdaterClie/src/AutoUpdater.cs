/*
 * Drives the interactive update: fetch the latest version behind a checking-for-updates popup, and
 * stop if nothing came back or it equals the installed version. Otherwise widen its policy flags
 * through the base class, show release notes and ask the user. On acceptance a runner is
 * bootstrapped, the updater process is started and this application shuts down, while failures
 * there are only logged and shown in a view. Update skips the check and the prompt but honours a
 * cancellation token.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.AutoUpdater.Client
{
	public class AutoUpdater : AutoUpdaterBase, IAutoUpdater
	{
		private readonly IViewLauncher _viewLauncher;
		private readonly IAutoUpdaterProcessLauncher _autoUpdaterProcessLauncher;
		private readonly IApplicationShutdown _applicationShutdown;
		private readonly IRunnerBootstrapper _runnerBootstrapper;
		private readonly IReleaseNotesService _releaseNotesService;

		/// <summary>
		/// Shared by all instances; supplies the metric names for the two decision timings recorded
		/// in AskToUpdate.
		/// </summary>
		private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(AutoUpdater), "-");

		public AutoUpdater(ApplicationDetails applicationDetails, IAutoUpdaterService autoUpdaterService, IViewLauncher viewLauncher, IAutoUpdaterProcessLauncher autoUpdaterProcessLauncher, IApplicationShutdown applicationShutdown, IRunnerBootstrapper runnerBootstrapper, IReleaseNotesService releaseNotesService)
			: base(applicationDetails, autoUpdaterService)
		{
			_viewLauncher = viewLauncher;
			_autoUpdaterProcessLauncher = autoUpdaterProcessLauncher;
			_applicationShutdown = applicationShutdown;
			_runnerBootstrapper = runnerBootstrapper;
			_releaseNotesService = releaseNotesService;
		}

		public async Task CheckAndUpdate()
		{
			VersionDetails availableVersionDetails = await GetAvailableVersion();
			if (availableVersionDetails == null)
			{
				Logger.Info("No available version retrieved.");
				return;
			}

			if (IsCurrentVersion(availableVersionDetails.Version))
			{
				Logger.Info("Version match, nothing to update. Version: {0}", ApplicationDetails.Version);
				return;
			}

			// Replaces the service's flags with ones that also count skipped releases between the
			// installed and available versions, so a mandatory or cleardown flag on an
			// intermediate release is not lost.
			availableVersionDetails = await AdjustVersionPolicies(availableVersionDetails);

			VersionDetails availableVersionDetails2 = availableVersionDetails;
			var relNotes = await GetReleaseNotes();
			if (!AskToUpdate(availableVersionDetails2, relNotes))
			{
				return;
			}

			// Shutdown runs only after both bootstrapping and StartProcess return without
			// throwing; any exception leaves the application running and shows a failure view
			// instead.
			try
			{
				var runnerLocation = await _runnerBootstrapper.BootstrapRunner(ApplicationDetails, availableVersionDetails);
				_autoUpdaterProcessLauncher.StartProcess(runnerLocation, ApplicationDetails, availableVersionDetails);
				_applicationShutdown.Shutdown();
			}
			catch (OperationCanceledException oce)
			{
				Logger.Error(oce, "Bootstrapping updater was cancelled by user.");
				_viewLauncher.ShowUpdateCheckFailedDialog(ApplicationDetails);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to launch auto-updater.");
				_viewLauncher.ShowUpdaterProcessStartFailedView(ApplicationDetails, ex.Message);
			}
		}

		/// <summary>
		/// Unlike CheckAndUpdate, no equality check, policy adjustment or prompt happens here; the
		/// result of GetAvailableVersion goes straight to the bootstrapper.
		/// </summary>
		public async Task Update(System.Threading.CancellationToken cancellationToken)
		{
			var availableVersionDetails = await GetAvailableVersion();

			try
			{
				var runnerLocation = await _runnerBootstrapper.BootstrapRunner(ApplicationDetails, availableVersionDetails, cancellationToken);
				_autoUpdaterProcessLauncher.StartProcess(runnerLocation, ApplicationDetails, availableVersionDetails);
				_applicationShutdown.Shutdown();
			}
			catch (OperationCanceledException oce)
			{
				Logger.Error(oce, "Bootstrapping updater was cancelled by user.");
				_viewLauncher.ShowUpdateCheckFailedDialog(ApplicationDetails);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to launch auto-updater.");
				_viewLauncher.ShowUpdaterProcessStartFailedView(ApplicationDetails, ex.Message);
			}
		}

		/// <summary>
		/// Returns null when the service call throws, after logging and showing the failure dialog;
		/// the finally block closes the checking popup on success and failure alike.
		/// </summary>
		public async Task<VersionDetails> GetAvailableVersion()
		{
			VersionDetails versionDetails = null;
			ClosePopup viewHandle = _viewLauncher.ShowCheckingForUpdates(ApplicationDetails);

			try
			{
				Logger.Info("Calling auto updater service to see if there is a new version available. {0}", ApplicationDetails);
				versionDetails = await AutoUpdaterService.GetLatestVersion();
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to contact application updater service.");
				_viewLauncher.ShowUpdateCheckFailedDialog(ApplicationDetails);
			}
			finally
			{
				viewHandle.Invoke();
			}
			return versionDetails;
		}

		/// <summary>
		/// Measures how long the dialog stays open and records it under a yes or a no metric.
		/// </summary>
		private bool AskToUpdate(VersionDetails availableVersionDetails, Services.ReleaseNotes.ReleaseNotesCollection releaseNotes)
		{
			var stopWatch = new Stopwatch();
			stopWatch.Start();

			if (_viewLauncher.ShowUpdateRequiredDialog(ApplicationDetails, availableVersionDetails, releaseNotes))
			{
				stopWatch.Stop();
				Instrument.Timing(_metricNameGenerator.ReflectedName("Time until user spent before clicking update", "UpdateYesClicked"), stopWatch.Elapsed);
				return true;
			}
			stopWatch.Stop();
			Instrument.Timing(_metricNameGenerator.ReflectedName("Time until user spent before clicking not to update", "UpdateNoClicked"), stopWatch.Elapsed);

			// After a decline, a mandatory update, or a cleardown update whose ForceUpdateAfter is
			// already past, shuts the application down; a null ForceUpdateAfter makes the lifted
			// comparison false, so that case only logs the deferral.
			if (availableVersionDetails.IsMandatory)
			{
				Logger.Notice("User chose not to do a mandatory update, shutting down application.");
				_applicationShutdown.Shutdown();
			}
			else if (availableVersionDetails.IsDataCleardownRequired)
			{
				var now = DateTime.UtcNow;

				if (now > availableVersionDetails.ForceUpdateAfter)
				{
					Logger.Notice("Update has passed required force update date but user has somehow chosen to defer it.");
					_applicationShutdown.Shutdown();
				}
			}

			Logger.Info("Update available but user chosen to defer. Installed Version: {0}, Available Version: {1}", ApplicationDetails.Version, availableVersionDetails.Version);

			return false;
		}

		private async Task<Services.ReleaseNotes.ReleaseNotesCollection> GetReleaseNotes()
		{
			// Release notes are requested from the installed version onward; a null
			// ApplicationDetails passes a null version.
			return await _releaseNotesService.GetReleaseNotesTillLatestVersion(ApplicationDetails?.Version);
		}
	}
}
