/*
 * Abstracts application shutdown so callers do not depend on WPF directly.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service
{
    public interface IApplicationShutdownWrapper
    {
        void Shutdown();
    }
}
