/*
 * Lets a browser client ask which log levels are enabled and post its own messages into the server
 * log. One POST endpoint exists per level, and each prefixes the text so that client entries can
 * be told apart from server ones. Levels are read live from the same logger that the POST
 * endpoints write through.
 */
using System.Runtime.Serialization;
using QuadeTra.Logging;
using Microsoft.AspNetCore.Mvc;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Api.Logging
{
    [ApiController]
    [Route("api/logging")]
    public class LoggingController : ControllerBase
    {
        /// <summary>
        /// A single static logger is shared by all requests. So the flags returned by GetLogLevels
        /// are the same ones that decide whether the POST endpoints actually write anything.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<LoggingController>();
        
        [HttpGet("levels")]
        public LogLevelsViewModel GetLogLevels()
        {
            return new LogLevelsViewModel
            {
                IsErrorEnabled = Logger.IsErrorEnabled,
                IsWarnEnabled = Logger.IsWarnEnabled,
                IsNoticeEnabled = Logger.IsNoticeEnabled,
                IsInfoEnabled = Logger.IsInfoEnabled,
                IsDebugEnabled = Logger.IsDebugEnabled
            };
        }

        [HttpPost("error")]
        public void LogError([FromBody] LoggingMessage message)
        {
            // Interpolating a null Message yields an empty string. A body without Message
            // therefore logs just the prefix instead of throwing.
            Logger.Error($"Log message from JavaScript client: {message.Message}");
        }

        [HttpPost("warn")]
        public void LogWarn([FromBody] LoggingMessage message)
        {
            Logger.Warn($"Log message from JavaScript client: {message.Message}");
        }
        
        [HttpPost("notice")]
        public void LogNotice([FromBody] LoggingMessage message)
        {
            Logger.Notice($"Log message from JavaScript client: {message.Message}");
        }
        
        [HttpPost("info")]
        public void LogInfo([FromBody] LoggingMessage message)
        {
            Logger.Info($"Log message from JavaScript client: {message.Message}");
        }
        
        [HttpPost("debug")]
        public void LogDebug([FromBody] LoggingMessage message)
        {
            Logger.Debug($"Log message from JavaScript client: {message.Message}");
        }
    }
    
    /// <summary>
    /// Request body for every POST endpoint; only Message is read.
    /// </summary>
    public class LoggingMessage
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// The DataMember names fix the JSON property names that the client reads, whatever casing the
    /// serializer would otherwise apply.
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
