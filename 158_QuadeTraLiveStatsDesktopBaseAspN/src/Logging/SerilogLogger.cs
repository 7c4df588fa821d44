/*
 * Adapts a Serilog logger to LoggerBase. Level checks and writes go through the same one-step-down
 * level mapping, so an Error is written as a Serilog Warning. Messages with no arguments skip
 * formatting entirely.
 */
using System;
using JetBrains.Annotations;
using QuadeTra.Logging;
using ILogger = QuadeTra.Logging.ILogger;
using Serilog.Events;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.Logging
{
    public sealed class SerilogLogger : LoggerBase
    {
        private readonly Serilog.ILogger _logger;

        public SerilogLogger([NotNull] Serilog.ILogger logger)
        {
            _logger = logger;
        }

        protected override bool IsLevelEnabled(LogLevel level)
        {
            // Because of the mapping, asking whether Error is enabled asks Serilog about Warning,
            // and Debug reads as disabled under an Information minimum.
            return _logger.IsEnabled(GetSerilogLevel(level));
        }

        protected override void InternalLog(LogLevel level, [CanBeNull] Exception exception, string logMessage)
        {
            // A null exception is allowed, and the event is then written without one.
            _logger.Write(GetSerilogLevel(level), exception, logMessage);
        }

        private static LogEventLevel GetSerilogLevel(LogLevel level)
        {
            switch (level)
            {
                // Same table as MapConfigurationLevel in the Graylog implementation; the two must
                // stay in step, or enabled checks and writes would disagree with the sink's
                // minimum.
                case LogLevel.Error:
                    return LogEventLevel.Warning;
                case LogLevel.Warn:
                case LogLevel.Notice:
                case LogLevel.Info:
                    return LogEventLevel.Information;
                case LogLevel.Debug:
                    return LogEventLevel.Debug;
                default:
                    throw new ArgumentOutOfRangeException(nameof(level), level, default(string));
            }
        }

        protected override string SafeFormatMessage(string messageFormat, object[] stringParts)
        {
            // With no arguments, the format string is returned as written, even if it contains
            // braces.
            if (stringParts == null || stringParts.Length == 0)
            {
                return messageFormat;
            }

            return base.SafeFormatMessage(messageFormat, stringParts);
        }
    }
}
