/*
 * Contract for fetching the latest release; the implementation may return null.
 */
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public interface IAutoUpdaterService
    {
        Task<VersionDetails> GetLatestVersion();
    }
}
