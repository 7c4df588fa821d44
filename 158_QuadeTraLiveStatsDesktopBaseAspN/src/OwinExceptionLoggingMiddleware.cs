/*
 * Wraps the awaited call into the next middleware in a try block, so both exceptions thrown
 * synchronously and faults in the returned task are caught. Only components added after this one
 * in the pipeline are covered.
 */
using System.Threading.Tasks;
using QuadeTra.Logging;
using Microsoft.Owin;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    /// <summary>
    /// Logs any exception from later middleware and rethrows it, so the request still fails.
    /// </summary>
    public class OwinExceptionLoggingMiddleware : OwinMiddleware
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<OwinExceptionLoggingMiddleware>();

        public OwinExceptionLoggingMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            try
            {
                await Next.Invoke(context);
            }
            catch (System.Exception ex)
            {
                // The exception object is logged along with its message, so the stack trace is
                // kept in the log.
                Logger.Error(ex, "System exception occurred in OWIN middleware: {0}", ex.Message);
                throw;
            }
        }
    }
}
