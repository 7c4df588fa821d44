using QuadeTra.Logging;
using Microsoft.AspNetCore.Http;
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Infrastructure
{
    public class ExceptionLoggingMiddleware
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ExceptionLoggingMiddleware>();
        private readonly RequestDelegate _next;

        public ExceptionLoggingMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        /// <summary>
        /// Logs any exception from the rest of the pipeline and swallows it, so it does not
        /// propagate further.
        /// </summary>
        public async Task Invoke(HttpContext context)
        {
            try
            {
                await _next(context);
            }
            catch (Exception exception)
            {
                // The exception is only logged; the response is left as the pipeline left it.
                _logger.Error(exception, "System exception occurred in OWIN middleware: {0}", exception.Message);
            }
        }
    }
}
