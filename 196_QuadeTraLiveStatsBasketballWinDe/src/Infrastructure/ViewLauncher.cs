/*
 * Answers the auto-updater's view hooks with message boxes and bare objects instead of windows.
 * The check hook opens nothing, the three failure or question hooks all go through Show, which
 * runs MessageBox.Show on the application dispatcher, and the bootstrap hook returns a status
 * object that nothing displays. Because Show uses Dispatcher.Invoke, a hook may be called from a
 * worker thread, and that thread waits until the user closes the box.
 */
using System.Threading;
using System.Windows;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Shows the auto-updater's questions and failures as message boxes on the UI thread. The
    /// update check itself runs without a popup.
    /// </summary>
    public class ViewLauncher : IViewLauncher
    {
        public ClosePopup ShowCheckingForUpdates(ApplicationDetails applicationDetails)
        {
            // Nothing was opened, so the close callback handed back has nothing to do.
            return () => { };
        }

        public void ShowUpdateCheckFailedDialog(ApplicationDetails applicationDetails)
        {
            Show(applicationDetails, $"Checking for updates of {applicationDetails.ProductDisplayName} failed.", MessageBoxButton.OK);
        }

        public bool ShowUpdateRequiredDialog(ApplicationDetails applicationDetails, VersionDetails versionDetails, ReleaseNotesCollection releaseNotes)
        {
            // Only a Yes click means update; No returns false.
            return Show(applicationDetails, $"A new version of {applicationDetails.ProductDisplayName} is available: {versionDetails.Version}. Update now?",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        public IRunnerBootstrapViewModel ShowBootstrappingRunner(ApplicationDetails applicationDetails)
        {
            return new RunnerBootstrapStatus(applicationDetails);
        }

        public void ShowUpdaterProcessStartFailedView(ApplicationDetails applicationDetails, string exceptionMessage)
        {
            Show(applicationDetails, $"The updater of {applicationDetails.ProductDisplayName} could not be started: {exceptionMessage}", MessageBoxButton.OK);
        }

        private static MessageBoxResult Show(ApplicationDetails applicationDetails, string text, MessageBoxButton buttons)
        {
            // Invoke runs the box on the UI thread and waits, so the clicked button comes back to
            // the caller; Application.Current is dereferenced, so a running WPF Application is
            // required.
            return Application.Current.Dispatcher.Invoke(() => MessageBox.Show(text, applicationDetails.ProductDisplayName, buttons));
        }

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
