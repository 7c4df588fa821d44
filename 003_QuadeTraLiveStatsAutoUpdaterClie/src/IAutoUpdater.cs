using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Client
{
    /// <summary>
    /// Service responsible for checking for new software updates and applying those updates.
    /// </summary>
    public interface IAutoUpdater
    {
        /// <summary>
        /// Checks with central auto-update service whether a new version of the application is available;
        /// Acts according to the application launch behaviour specified in ApplicationDetails.
        /// Unless application life-cycle permits, shuts-down the application before applying the updates.
        /// </summary>
        Task CheckAndUpdate();

        /// <summary>
        /// Updates without showing update UI.
        /// </summary>
        Task Update(CancellationToken cancellationToken);

        /// <summary>
        /// Gets details of newest version available for current supplied ApplicationDetails.
        /// </summary>
        Task<Model.VersionDetails> GetAvailableVersion();
    }
}
