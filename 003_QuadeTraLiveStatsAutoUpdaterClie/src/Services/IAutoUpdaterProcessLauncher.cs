/*
 * Contract for starting a process at a path, given application and target version details.
 */
using QuadeTra.LiveStats.AutoUpdater.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public interface IAutoUpdaterProcessLauncher
    {
        void StartProcess(string path, ApplicationDetails applicationDetails, VersionDetails versionDetails);
    }
}
