using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Waits for the process to exit, at most timeout (TimeSpan.MaxValue waits without limit);
        /// returns false when the timeout passes first. Cancellation throws.
        /// </summary>
        public static async Task<bool> WaitForExitAsync(this Process process, TimeSpan timeout, CancellationToken cancellationToken)
        {
            using (var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                if (timeout != TimeSpan.MaxValue)
                {
                    timeoutSource.CancelAfter(timeout);
                }

                try
                {
                    await process.WaitForExitAsync(timeoutSource.Token);
                    return true;
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    return false;
                }
            }
        }
    }
}
