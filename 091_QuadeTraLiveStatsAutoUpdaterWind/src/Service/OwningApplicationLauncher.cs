/*
 * Starts the given executable through the shell and returns at once, neither keeping nor waiting
 * on the process.
 */
using System.Diagnostics;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    public class OwningApplicationLauncher : IOwningApplicationLauncher
    {
        public void Launch(string applicationExePath)
        {
            Process.Start(new ProcessStartInfo(applicationExePath) { UseShellExecute = true });
        }
    }
}
