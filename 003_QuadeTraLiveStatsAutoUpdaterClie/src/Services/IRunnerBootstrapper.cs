using MODEL = QuadeTra.LiveStats.AutoUpdater.Client.Model;
using System.Threading.Tasks;
using System.Threading;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    /// <summary>
    /// Service responisble for checking for new versions of runner executable and downloading them.
    /// </summary>
    public interface IRunnerBootstrapper
    {
        /// <summary>
        /// Checks if new version of the runner executable is available and if so downloads update package and extracts files.
        /// </summary>
        /// <param name="availableVersionDetails">Latest version details as ontained by IAutoUpdaterService.GetLatestVersion().</param>
        Task<string> BootstrapRunner(MODEL.ApplicationDetails applicationDetails, MODEL.VersionDetails availableVersionDetails);

        /// <summary>
        /// Checks if new version of the runner executable is available and if so downloads update package and extracts files.
        /// </summary>
        /// <param name="availableVersionDetails">Latest version details as ontained by IAutoUpdaterService.GetLatestVersion().</param>
        /// <param name="cancellationToken">Provides ability to cancel backend operations by the user.</param>
        Task<string> BootstrapRunner(MODEL.ApplicationDetails applicationDetails, MODEL.VersionDetails availableVersionDetails, CancellationToken cancellationToken);
    }
}
