/*
 * Adapts Serilog to the QuadeTra.Logging abstraction. SerilogImplementation builds one Serilog
 * root logger from application configuration and hands out per-type SerilogLogger wrappers. Each
 * wrapper translates the abstraction's levels to Serilog levels before checking or writing.
 * StopLogging disposes the root logger and, with it, its sinks.
 */
using System;
using QuadeTra.Logging;
using Microsoft.Extensions.Configuration;
using Serilog;
using ILogger = QuadeTra.Logging.ILogger;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.Logging
{
    public class SerilogImplementation : LoggerImplementationBase
    {
        private readonly Serilog.Core.Logger _logger;

        public override string Name => "Serilog";

        public SerilogImplementation(IConfiguration configuration)
        {
            // Sinks and minimum levels come entirely from the supplied IConfiguration, which
            // ReadFrom.Configuration reads from its "Serilog" section.
            _logger = new LoggerConfiguration()
                .ReadFrom.Configuration(configuration)
                .CreateLogger();
        }

        protected override ILogger CreateLogger(Type type)
        {
            // ForContext stamps every event from the returned logger with the type as its
            // SourceContext.
            return new SerilogLogger(_logger.ForContext(type));
        }

        protected override void StopLogging()
        {
            _logger.Dispose();
        }
    }

    public class SerilogLogger : LoggerBase
    {
        private readonly Serilog.ILogger _logger;

        public SerilogLogger(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        protected override bool IsLevelEnabled(LogLevel level)
        {
            return _logger.IsEnabled(GetSerilogLevel(level));
        }

        protected override void InternalLog(LogLevel level, Exception exception, string logMessage)
        {
            _logger.Write(GetSerilogLevel(level), exception, logMessage);
        }
        
        private static Serilog.Events.LogEventLevel GetSerilogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Error:
                    return global::Serilog.Events.LogEventLevel.Error;
                case LogLevel.Warn:
                    return global::Serilog.Events.LogEventLevel.Warning;
                case LogLevel.Notice:
                // Serilog has no Notice level, so Notice and Info both map to Information. A
                // minimum level above Information suppresses both together.
                case LogLevel.Info:
                    return global::Serilog.Events.LogEventLevel.Information;
                case LogLevel.Debug:
                    return global::Serilog.Events.LogEventLevel.Debug;
                default:
                    // Any LogLevel value not listed above throws instead of being written at a
                    // guessed level.
                    throw new ArgumentOutOfRangeException(nameof(level), level, null);
            }
        }
    }
}
