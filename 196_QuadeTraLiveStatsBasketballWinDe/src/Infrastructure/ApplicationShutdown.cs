using System.Windows;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Closes the application so the updater can replace it.
    /// </summary>
    public class ApplicationShutdown : IApplicationShutdown
    {
        public void Shutdown()
        {
            Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
        }
    }
}
