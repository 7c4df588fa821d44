using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Stand-in for the Windows Installer, which is a host program: it hands the package to
    /// msiexec for a quiet install without restart and waits for it to exit.
    /// </summary>
    public class MsiInstaller : IMsiInstaller
    {
        public async Task<Process> InstallAsync(string msiFilePath, CancellationToken cancellationToken)
        {
            var process = Process.Start(new ProcessStartInfo("msiexec.exe", $"/i \"{msiFilePath}\" /qn /norestart")
            {
                UseShellExecute = false
            });
            await process.WaitForExitAsync(TimeSpan.MaxValue, cancellationToken);
            return process;
        }
    }
}
