/*
 * Builds one Serilog logger at construction that sends events asynchronously over HTTPS to a
 * Graylog server. Every event is tagged with application, product group, version and environment
 * properties, plus log context properties and the thread id. CreateLogger wraps that shared logger
 * for a given source type, and StopLogging disposes it, which ends logging for every wrapper
 * handed out.
 */
using System;
using QuadeTra.Logging;
using Serilog;
using ILogger = QuadeTra.Logging.ILogger;
using JetBrains.Annotations;
using Serilog.Events;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.Logging
{
    public sealed class SerilogGraylogLoggerImplementation : LoggerImplementationBase
    {
        private readonly Serilog.Core.Logger _logger;
        private readonly LoggerConfiguration _config;

        public override string Name => "Serilog";

        public SerilogGraylogLoggerImplementation(
            string graylogHostName,
            int graylogPort,
            string graylogUserName,
            string graylogPassword,
            string applicationId,
            string applicationVersion,
            string environmentType,
            string productGroup
        )
        {
            _config = new LoggerConfiguration();

            // The sink minimum is MapConfigurationLevel(Warn), which is Information. Since the
            // overall minimum below is also Information, the sink receives Information and above.
            ConfigureGraylog(graylogHostName, graylogPort, graylogUserName, graylogPassword,
                MapConfigurationLevel(LogLevel.Warn)
            );

            // Debug events, which are mapped from LogLevel.Debug, fall below this minimum and are
            // dropped.
            _config.MinimumLevel.Information();

            // The destructureObjects flag only matters for complex values; these properties are
            // plain strings.
            _config.Enrich.WithProperty("Application", applicationId, destructureObjects: true);

            _config.Enrich.WithProperty("ProductGroup", productGroup, destructureObjects: true);
            _config.Enrich.WithProperty("Version", applicationVersion, destructureObjects: true);
            _config.Enrich.WithProperty("Environment", environmentType, destructureObjects: true);
            _config.Enrich.FromLogContext();
            _config.Enrich.FromGlobalLogContext();
            _config.Enrich.WithThreadId();
            // Only this logger instance is created, and every SerilogLogger from CreateLogger
            // shares it.
            _logger = _config.CreateLogger();
        }

        protected override ILogger CreateLogger(System.Type type)
        {
            // ForContext attaches the type as the SourceContext property, so each event records
            // which type logged it.
            return new SerilogLogger(_logger.ForContext(type));
        }

        protected override void StopLogging()
        {
            // Disposing the logger disposes its sinks, including the async wrapper. Wrappers
            // created earlier write to the disposed logger afterwards.
            _logger.Dispose();
        }

        private void ConfigureGraylog(
            [NotNull] string graylogHostname,
            int graylogPort,
            [NotNull] string userName,
            [NotNull] string password,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose
        )
        {
            // The Graylog sink is wrapped in Serilog's async sink with a buffer of 10000 events,
            // so writes return without waiting for HTTP. By that sink's default, events are
            // dropped rather than blocking when the buffer is full.
            _config.WriteTo.Async(writeTo => writeTo.Graylog(
                new Serilog.Sinks.Graylog.GraylogSinkOptions
                {
                    HostnameOrAddress = graylogHostname,
                    Port = graylogPort,
                    UsernameInHttp = userName,
                    PasswordInHttp = password,
                    TransportType = Serilog.Sinks.Graylog.Core.Transport.TransportType.Http,
                    UseSsl = true,
                    MinimumLogEventLevel = restrictedToMinimumLevel
                }), 10000);
        }

        /// <summary>
        /// Levels map one step down: Error becomes Warning; Warn, Notice and Info become
        /// Information. Any value outside the listed ones throws.
        /// </summary>
        private static LogEventLevel MapConfigurationLevel(LogLevel level)
        {
            switch (level)
            {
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
    }
}
