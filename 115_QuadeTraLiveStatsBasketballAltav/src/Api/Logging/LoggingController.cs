/*
 * Lets a browser-side client write into the desktop app's log and find out which log levels are
 * active. The GET route reports the enabled flags of one shared logger. Each of the five POST
 * routes takes a body with a Message and writes it at the level named in its route, with a prefix
 * that marks it as coming from the JavaScript client.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Web.Http;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Api.Logging
{
    [ExcludeFromCodeCoverage]
    public class LoggingController : ApiController
    {
        /// <summary>
        /// One static logger, named for this controller, serves every request, so all client
        /// messages share its category and level settings.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<LoggingController>();

        [HttpGet]
        [Route("api/logging/levels")]
        public LogLevelsViewModel GetLogLevels()
        {
            // The flags are read from the logger on each request rather than cached here.
            return new LogLevelsViewModel
            {
                IsErrorEnabled = Logger.IsErrorEnabled,
                IsWarnEnabled = Logger.IsWarnEnabled,
                IsNoticeEnabled = Logger.IsNoticeEnabled,
                IsInfoEnabled = Logger.IsInfoEnabled,
                IsDebugEnabled = Logger.IsDebugEnabled
            };
        }

        [HttpPost]
        [Route("api/logging/error")]
        public void LogError([FromBody] LoggingMessage message)
        {
            // If the request has no body, message is null and this dereference throws, so nothing
            // is logged.
            Logger.Error($"Log message from JavaScript client: {message.Message}");
        }

        [HttpPost]
        [Route("api/logging/warn")]
        public void LogWarn([FromBody] LoggingMessage message)
        {
            Logger.Warn($"Log message from JavaScript client: {message.Message}");
        }

        [HttpPost]
        [Route("api/logging/notice")]
        public void LogNotice([FromBody] LoggingMessage message)
        {
            Logger.Notice($"Log message from JavaScript client: {message.Message}");
        }

        [HttpPost]
        [Route("api/logging/info")]
        public void LogInfo([FromBody] LoggingMessage message)
        {
            Logger.Info($"Log message from JavaScript client: {message.Message}");
        }

        [HttpPost]
        [Route("api/logging/debug")]
        public void LogDebug([FromBody] LoggingMessage message)
        {
            Logger.Debug($"Log message from JavaScript client: {message.Message}");
        }
    }

    /// <summary>
    /// Bound from the JSON request body of the POST routes, and Json.NET matches the Message
    /// property without regard to case.
    /// </summary>
    public class LoggingMessage
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// DataContract with explicit DataMember names makes the JSON keys camelCase, for example
    /// isErrorEnabled instead of IsErrorEnabled.
    /// </summary>
    [DataContract]
    public class LogLevelsViewModel
    {
        [DataMember(Name = "isErrorEnabled")]
        public bool IsErrorEnabled { get; set; }

        [DataMember(Name = "isWarnEnabled")]
        public bool IsWarnEnabled { get; set; }

        [DataMember(Name = "isNoticeEnabled")]
        public bool IsNoticeEnabled { get; set; }

        [DataMember(Name = "isInfoEnabled")]
        public bool IsInfoEnabled { get; set; }

        [DataMember(Name = "isDebugEnabled")]
        public bool IsDebugEnabled { get; set; }
    }
}
