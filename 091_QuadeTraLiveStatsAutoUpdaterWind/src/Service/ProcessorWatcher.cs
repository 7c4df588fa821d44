using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// A process that is no longer running counts as exited; one still running after the timeout
    /// fails the update with a TimeoutException.
    /// </summary>
    public class ProcessorWatcher : IProcessorWatcher
    {
        public async Task WaitForExit(int processId, TimeSpan timeout, CancellationToken cancellationToken)
        {
            Process process;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (ArgumentException)
            {
                return;
            }

            using (process)
            {
                if (!await process.WaitForExitAsync(timeout, cancellationToken))
                {
                    throw new TimeoutException($"Process {processId} did not exit within {timeout}.");
                }
            }
        }
    }
}
