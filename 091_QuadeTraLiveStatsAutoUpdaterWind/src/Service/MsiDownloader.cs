using QuadeTra.LiveStats.AutoUpdater.Client.Services;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// The package download of the updater client (FileDownloader) used for the MSI.
    /// </summary>
    public class MsiDownloader : FileDownloader, IMsiDownloader
    {
    }
}
