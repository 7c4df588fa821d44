using MODEL = QuadeTra.LiveStats.AutoUpdater.Client.Model;
using System.Threading.Tasks;
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    /// <summary>
    /// Proxy to web service responsible for retrieving version details and downloading the new version .msi
    /// </summary>
    public interface IAutoUpdaterService
    {
        /// <summary>
        /// Request version details for the latest version of this application's product.
        /// </summary>
        Task<MODEL.VersionDetails> GetLatestVersion();
        /// <summary>
        /// Request version details for the latest version of the runner.
        /// </summary>
        Task<MODEL.VersionDetails> GetLatestUpdaterVersion(Version minVersion, Version maxVersion);

        /// <summary>
        /// Returns details of every released version as an array, not just the newest one.
        /// </summary>
        Task<MODEL.VersionDetails[]> GetReleasedVersions();
    }
}
