/*
 * Shuts down the current WPF application through Application.Current.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public class ApplicationShutdownWrapper : IApplicationShutdownWrapper
    {
        public void Shutdown()
        {
            System.Windows.Application.Current.Shutdown();
        }
    }
}
