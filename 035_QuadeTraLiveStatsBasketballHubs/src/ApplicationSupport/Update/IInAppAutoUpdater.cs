/*
 * Contract for querying the latest available version and for starting an in-app update.
 */
using QuadeTra.LiveStats.AutoUpdater.Client.Model;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update
{
    public interface IInAppAutoUpdater
    {
        VersionDetails GetAvailableVersion();
        void Update();
    }
}
