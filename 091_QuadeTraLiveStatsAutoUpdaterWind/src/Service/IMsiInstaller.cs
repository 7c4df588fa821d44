using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Installs a downloaded package; the returned process tells whether it exited and with which
    /// code (0 done, 3010 done but a restart is needed).
    /// </summary>
    public interface IMsiInstaller
    {
        Task<Process> InstallAsync(string msiFilePath, CancellationToken cancellationToken);
    }
}
