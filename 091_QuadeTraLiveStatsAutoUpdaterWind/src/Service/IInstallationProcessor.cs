using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Runs the update: wait for the owning application to exit, download the package, remove
    /// older bundles, install and clean up, reporting each change through StatusUpdated.
    /// </summary>
    public interface IInstallationProcessor
    {
        event EventHandler<StatusUpdateEventArgs> StatusUpdated;

        Task RunAsync(CancellationToken cancellationToken);
    }
}
