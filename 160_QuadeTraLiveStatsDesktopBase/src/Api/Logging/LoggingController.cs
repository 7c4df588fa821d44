/*
 * Lets HTTP clients see which log levels are enabled and write their own messages into the
 * application log. GetLogLevels asks the injected logger about each level and packs the answers
 * into LogLevelsViewModel; each POST action takes a LoggingMessage from the request body and
 * forwards its text at the level named by its route.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Api.Logging
{
    [ApiController]
    public sealed class LoggingController : ControllerBase
    {
        private readonly ILogger<LoggingController> _logger;

        public LoggingController(
            ILogger<LoggingController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route("api/logging/levels")]
        public LogLevelsViewModel GetLogLevels()
        {
            // Each flag follows the logger's filter for this controller's category: with a minimum
            // of Information, Error, Warn and Info are true while Debug and Trace are false.
            return new LogLevelsViewModel
            {
                IsErrorEnabled = _logger.IsEnabled(LogLevel.Error),
                IsWarnEnabled = _logger.IsEnabled(LogLevel.Warning),
                IsTraceEnabled = _logger.IsEnabled(LogLevel.Trace),
                IsInfoEnabled = _logger.IsEnabled(LogLevel.Information),
                IsDebugEnabled = _logger.IsEnabled(LogLevel.Debug),
            };
        }

        [HttpPost]
        [Route("api/logging/error")]
        public void LogError([FromBody] LoggingMessage message)
        {
            _logger.LogError(message.Message);
        }

        [HttpPost]
        [Route("api/logging/warn")]
        public void LogWarn([FromBody] LoggingMessage message)
        {
            _logger.LogWarning(message.Message);
        }

        [HttpPost]
        [Route("api/logging/info")]
        public void LogInfo([FromBody] LoggingMessage message)
        {
            _logger.LogInformation(message.Message);
        }

        [HttpPost]
        [Route("api/logging/notice")]
        public void LogNotice([FromBody] LoggingMessage message)
        {
            // Notice has no LogLevel of its own, so it is written at Information, the same as
            // info.
            _logger.LogInformation(message.Message);
        }

        [HttpPost]
        [Route("api/logging/debug")]
        public void LogDebug([FromBody] LoggingMessage message)
        {
            _logger.LogDebug(message.Message);
        }

        [HttpPost]
        [Route("api/logging/trace")]
        public void LogTrace([FromBody] LoggingMessage message)
        {
            _logger.LogTrace(message.Message);
        }
    }
}
