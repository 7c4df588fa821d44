/*
 * View contract for the update flow. ShowCheckingForUpdates returns a ClosePopup delegate that the
 * caller invokes to dismiss the progress view. ShowUpdateRequiedDialog returns the user's update
 * choice as a bool.
 */
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public delegate void ClosePopup();

    public interface IViewLauncher
    {
        ClosePopup ShowCheckingForUpdates(ApplicationDetails applicationDetails);
        void ShowUpdateCheckFailedDialog(ApplicationDetails applicationDetails);
        bool ShowUpdateRequiedDialog(ApplicationDetails applicationDetails, VersionDetails versionDetails);
        void ShowUpdaterProcessStartFailedView(ApplicationDetails applicationDetails, string exceptionMessage);
    }
}
