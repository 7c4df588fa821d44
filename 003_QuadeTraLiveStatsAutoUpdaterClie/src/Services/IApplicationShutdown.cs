namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    /// <summary>
    /// Entry point for AutoUpdater framework into host application to implement code that ensures the application is shut-down correctly.
    /// </summary>
    public interface IApplicationShutdown
    {
        /// <summary>
        /// Called when application should shut-down. This method should invoke any code necessary to bring the applciation into a safe state of being closed.
        /// </summary>
        void Shutdown();
    }
}
