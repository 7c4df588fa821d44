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
        /// Logs any exception from the rest of the pipeline and rethrows it, so it still
        /// propagates further.
        /// </summary>
        public async Task Invoke(HttpContext context)
        {
            try
            {
                await _next(context);
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown to the rest of the pipeline.
                _logger.Error(exception, "System exception occurred in OWIN middleware: {0}", exception.Message);
                throw;
            }
        }
    }
}
