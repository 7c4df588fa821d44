using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Waits for the process of the owning application to exit.
    /// </summary>
    public interface IProcessorWatcher
    {
        Task WaitForExit(int processId, TimeSpan timeout, CancellationToken cancellationToken);
    }
}
