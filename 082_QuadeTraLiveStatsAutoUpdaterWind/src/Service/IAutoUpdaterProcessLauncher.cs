/*
 * Contract for starting the external updater process for a chosen release and package.
 */
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public interface IAutoUpdaterProcessLauncher
    {
        void StartProcess(ApplicationDetails applicationDetails, VersionDetails versionDetails);
    }
}
