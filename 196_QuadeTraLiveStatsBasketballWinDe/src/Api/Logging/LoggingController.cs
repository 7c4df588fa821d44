/*
 * Lets a JavaScript client ask which log levels are enabled and push its own messages into the
 * desktop application's log. Every endpoint goes through one static logger created for this
 * controller, so the reported levels and the written entries both belong to that logger. Each
 * posted message gets a fixed prefix, so lines that came from the client can be told apart from
 * server-side ones.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Api.Logging
{
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Http;
    using System.Runtime.Serialization;
    using System.Web.Http;

    using QuadeTra.Logging;

    [ExcludeFromCodeCoverage]
    public class LoggingController : ApiController
    {
        /// <summary>
        /// Static, so every controller instance that Web API creates shares this one logger.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<LoggingController>();

        public LoggingController()
        {
        }

        [HttpGet]
        [Route("api/logging/levels")]
        public LogLevelsViewModel GetLogLevels()
        {
            // The flags are read when the request runs, so the result reflects the logger's state
            // at that moment.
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
            Logger.Error("Log message from JavaScript client: " + message.Message);
        }

        [HttpPost]
        [Route("api/logging/warn")]
        public void LogWarn([FromBody] LoggingMessage message)
        {
            Logger.Warn("Log message from JavaScript client: " + message.Message);
        }

        [HttpPost]
        [Route("api/logging/notice")]
        public void LogNotice([FromBody] LoggingMessage message)
        {
            Logger.Notice("Log message from JavaScript client: " + message.Message);
        }

        [HttpPost]
        [Route("api/logging/info")]
        public void LogInfo([FromBody] LoggingMessage message)
        {
            // Unlike the other levels, the client text is passed as an argument to a format string
            // rather than concatenated into the message.
            Logger.Info("Log message from JavaScript client: {0}", message.Message);
        }

        [HttpPost]
        [Route("api/logging/debug")]
        public void LogDebug([FromBody] LoggingMessage message)
        {
            Logger.Debug("Log message from JavaScript client: " + message.Message);
        }
    }

    public class LoggingMessage
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Only members marked DataMember are serialized, under the camelCase names given, so the JSON
    /// carries keys such as isErrorEnabled.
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
