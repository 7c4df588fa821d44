/*
 * Holds the process exit code and turns a shutdown request into cancellation of the
 * application-wide token source it receives. Until SetExitCode runs, the code is the enum's
 * default value; ResetExitCode sets it to Success.
 */
using System.Threading;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.LiveStats.DesktopBase.Services
{
    public sealed class ApplicationExitManager(CancellationTokenSource appCancellationTokenSource)
        : IApplicationExitManager, IApplicationShutdown
    {
        private ExitCode _exitCode;

        public void Shutdown()
        {
            // Cancelling signals every token created from this shared source, so all work that
            // observes those tokens is asked to stop.
            appCancellationTokenSource.Cancel();
        }

        public ExitCode GetExitCode()
        {
            return _exitCode;
        }

        public void SetExitCode(ExitCode exitCode)
        {
            this._exitCode = exitCode;
        }

        public void ResetExitCode()
        {
            SetExitCode(ExitCode.Success);
        }
    }
}
