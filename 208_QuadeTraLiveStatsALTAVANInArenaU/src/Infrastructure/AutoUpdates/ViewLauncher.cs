/*
 * Implements the auto-updater's view launcher with WPF message boxes. Each notice or question goes
 * through Show, which runs MessageBox.Show on the application's dispatcher, so the updater can
 * call in from any thread. The checking popup does nothing, and the runner bootstrap view model is
 * a holder with no window, so only failures and the update question reach the user.
 */
using System.Threading;
using System.Windows;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.AutoUpdates
{
    /// <summary>
    /// The auto-updater's dialogs as plain message boxes.
    /// </summary>
    public class ViewLauncher : IViewLauncher
    {
        public ClosePopup ShowCheckingForUpdates(ApplicationDetails applicationDetails)
        {
            // The check runs in the background without a popup.
            return () => { };
        }

        public void ShowUpdateCheckFailedDialog(ApplicationDetails applicationDetails)
        {
            Show($"Checking for updates of {applicationDetails.ProductDisplayName} failed.", MessageBoxButton.OK);
        }

        /// <summary>
        /// Returns true only for Yes. The release notes argument is not shown to the user.
        /// </summary>
        public bool ShowUpdateRequiredDialog(ApplicationDetails applicationDetails, VersionDetails versionDetails, ReleaseNotesCollection releaseNotes)
        {
            return Show($"A new version of {applicationDetails.ProductDisplayName} is available: {versionDetails.Version}. Update now?",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// The bootstrapper can still set the status and progress on the returned object, but
        /// nothing displays them.
        /// </summary>
        public IRunnerBootstrapViewModel ShowBootstrappingRunner(ApplicationDetails applicationDetails)
        {
            return new RunnerBootstrapStatus(applicationDetails);
        }

        public void ShowUpdaterProcessStartFailedView(ApplicationDetails applicationDetails, string exceptionMessage)
        {
            Show($"The updater of {applicationDetails.ProductDisplayName} could not be started: {exceptionMessage}", MessageBoxButton.OK);
        }

        /// <summary>
        /// Dispatcher.Invoke blocks the calling thread until the user closes the box, then hands
        /// the box's result back to that thread.
        /// </summary>
        private static MessageBoxResult Show(string text, MessageBoxButton buttons)
        {
            return Application.Current.Dispatcher.Invoke(() => MessageBox.Show(text, "In-Arena Utility update", buttons));
        }

        /// <summary>
        /// Holds the download progress; it is not shown and cannot be cancelled.
        /// </summary>
        private class RunnerBootstrapStatus : IRunnerBootstrapViewModel
        {
            public RunnerBootstrapStatus(ApplicationDetails applicationDetails)
            {
                ApplicationDetails = applicationDetails;
            }

            public string StatusMessage { get; set; }
            public string Progress { get; set; }
            public ApplicationDetails ApplicationDetails { get; }
            public CancellationToken CancellationToken => CancellationToken.None;
            public ClosePopup ClosePopup { get; set; }
        }
    }
}
