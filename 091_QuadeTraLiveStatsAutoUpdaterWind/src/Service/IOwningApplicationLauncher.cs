namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Starts the application that owns this updater again once the update is done.
    /// </summary>
    public interface IOwningApplicationLauncher
    {
        void Launch(string applicationExePath);
    }
}
