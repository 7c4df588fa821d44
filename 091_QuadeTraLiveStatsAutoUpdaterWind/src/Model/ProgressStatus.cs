/*
 * Overall states of an update run, carried in StatusUpdateEventArgs.Status.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    public enum ProgressStatus
    {
        NotConfigured,
        Running,
        Finished,
        Failed,
        ShutdownRequested,
    }
}
