using QuadeTra.LiveStats.AutoUpdater.Client.Services;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Downloads the installation package, reporting progress.
    /// </summary>
    public interface IMsiDownloader : IFileDownloader
    {
    }
}
