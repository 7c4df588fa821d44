/*
 * Contract for the update UI: a checking-for-updates popup that hands back a ClosePopup callback,
 * failure views for the check and for starting the updater process, a yes/no update-required
 * dialog with release notes, and a bootstrapping view that returns its view model.
 */
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation
{
    public interface IViewLauncher
    {
        ClosePopup ShowCheckingForUpdates(ApplicationDetails applicationDetails);

        void ShowUpdateCheckFailedDialog(ApplicationDetails applicationDetails);

        bool ShowUpdateRequiredDialog(ApplicationDetails applicationDetails, VersionDetails versionDetails, ReleaseNotesCollection releaseNotes);

        IRunnerBootstrapViewModel ShowBootstrappingRunner(ApplicationDetails applicationDetails);

        void ShowUpdaterProcessStartFailedView(ApplicationDetails applicationDetails, string exceptionMessage);
    }
}
