/*
 * Builds one Serilog logger from the environment configuration and exposes it to LoggerManager as
 * named "Serilog" loggers per type. The constructor adds a sink for each enabled output (rolling
 * file, Graylog over plain HTTP or through the authenticated sink, console), sets one global
 * minimum level, adds metadata and context enrichers, then creates the logger. Each sink gets its
 * own level plus filters that quiet infrastructure and Microsoft sources below their configured
 * thresholds. CreateLogger hands out per-type loggers sharing that one pipeline, and StopLogging
 * disposes it.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Webapi.Client;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Filters;
using Serilog.Sinks.File;
using Serilog.Sinks.Graylog;
using Serilog.Sinks.Graylog.Core.Transport;
using ILogger = QuadeTra.Logging.ILogger;
using LogLevel = QuadeTra.Logging.LogLevel;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public sealed class SerilogImplementation : LoggerImplementationBase
{
    /// <summary>
    /// Created inside the host's application folder.
    /// </summary>
    private const string ApplicationLogFileName = "LiveStats.Application.log";

    /// <summary>
    /// Used by the file and console sinks; ThreadId is filled by the WithThreadId enricher.
    /// </summary>
    private const string OutputTemplate =
        """{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {SourceContext}|{ThreadId}| {Message:lj}{NewLine}{Exception}""";

    private readonly Logger _logger;
    /// <summary>
    /// Holds the builder while the constructor runs; every Configure method writes into it, so they
    /// must all run before CreateLogger at the end of the constructor.
    /// </summary>
    private readonly LoggerConfiguration _config;

    public override string Name => "Serilog";

    public SerilogImplementation(
        LoggerContext context,
        EnvironmentConfiguration environment)
    {
        _config = new LoggerConfiguration();

        // Infrastructure and Microsoft levels are mapped only inside enabled branches, so an
        // unknown value there throws only if some sink uses it.
        if (environment.IsFileLoggingEnabled)
        {
            ConfigureFile(
                applicationLogFilePath:
                Path.Combine(context.ApplicationFolderPath, ApplicationLogFileName),
                applicationLogLevel: MapConfigurationLevel(environment.FileLogLevel),
                infrastructureLogLevel: MapConfigurationLevel(environment.InfrastructureLogLevel),
                microsoftLogLevel: MapConfigurationLevel(environment.MicrosoftLogLevel));
        }

        if (environment.IsGraylogEnabled)
        {
            // The authenticated path takes only the hostname and uses the webapi and
            // authentication factories; port, username and password apply only to the plain HTTP
            // path.
            if (environment.UseAuthenticatedRemoteLoggingEndpoint)
            {
                ConfigureAuthenticatedGraylog(
                    graylogHostname: environment.GraylogHostName,
                    isLogCachingEnabled: environment.IsLogCachingEnabled,
                    logCacheEntriesLimit: environment.LogCacheEntriesLimit,
                    webapiFactory: context.WebapiFactory,
                    authenticationServiceFactory: context.AuthenticationServiceFactory,
                    restrictedToMinimumLevel: MapConfigurationLevel(environment.GraylogLogLevel),
                    infrastructureLogLevel: MapConfigurationLevel(environment.InfrastructureLogLevel),
                    microsoftLogLevel: MapConfigurationLevel(environment.MicrosoftLogLevel));
            }
            else
            {
                ConfigureGraylog(
                    graylogHostname: environment.GraylogHostName,
                    graylogPort: environment.GraylogPort,
                    userName: environment.GraylogUserName,
                    password: environment.GraylogPassword,
                    restrictedToMinimumLevel: MapConfigurationLevel(environment.GraylogLogLevel),
                    infrastructureLogLevel: MapConfigurationLevel(environment.InfrastructureLogLevel),
                    microsoftLogLevel: MapConfigurationLevel(environment.MicrosoftLogLevel));
            }
        }

        if (environment.IsConsoleLoggingEnabled)
        {
            ConfigureConsole(
                restrictedToMinimumLevel: MapConfigurationLevel(environment.ConsoleLogLevel),
                infrastructureLogLevel: MapConfigurationLevel(environment.InfrastructureLogLevel),
                microsoftLogLevel: MapConfigurationLevel(environment.MicrosoftLogLevel));
        }

        // The three levels are passed even for disabled sinks, so a disabled sink's level can
        // still lower the global minimum.
        ConfigureLevel(
            environment.ConsoleLogLevel,
            environment.FileLogLevel,
            environment.GraylogLogLevel);

        // Each metadata entry becomes a property on every event from this logger.
        foreach (var metadata in context.Metadata)
        {
            _config.Enrich.WithProperty(metadata.Key, metadata.Value);
        }

        _config.Enrich.FromLogContext()
            .Enrich.FromGlobalLogContext()
            .Enrich.WithThreadId();

        _logger = _config.CreateLogger();
    }

    protected override ILogger CreateLogger(Type type)
    {
        // ForContext sets SourceContext to the type's full name, which is what the source filters
        // below match against.
        var logger = _logger.ForContext(type);

        return new SerilogLogger(logger);
    }

    /// <summary>
    /// Disposing the Serilog logger disposes its sinks, including the async wrappers.
    /// </summary>
    protected override void StopLogging()
    {
        _logger.Dispose();
    }

    /// <summary>
    /// Notice and Info both map to Information. Any value not listed falls to Debug.
    /// </summary>
    private void ConfigureLevel(params LogLevel[] logLevels)
    {
        // LogLevel runs from Error to Debug, so Max is the most verbose of the sinks' levels.
        switch (logLevels.Max())
        {
            case LogLevel.Error:
                _config.MinimumLevel.Error();
                break;

            case LogLevel.Warn:
                _config.MinimumLevel.Warning();
                break;

            case LogLevel.Info:
                _config.MinimumLevel.Information();
                break;

            case LogLevel.Notice:
                _config.MinimumLevel.Information();
                break;

            case LogLevel.Debug:
                _config.MinimumLevel.Debug();
                break;

            default:
                _config.MinimumLevel.Debug();
                break;
        }
    }

    /// <summary>
    /// Only the hostname, caching switch and optional entry limit go into the settings; the sink
    /// itself does the authentication.
    /// </summary>
    private void ConfigureAuthenticatedGraylog(
        string graylogHostname,
        bool isLogCachingEnabled,
        int? logCacheEntriesLimit,
        Func<IWebapiClient> webapiFactory,
        Func<IAuthenticationService> authenticationServiceFactory,
        LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
        LogEventLevel infrastructureLogLevel = LogEventLevel.Verbose,
        LogEventLevel microsoftLogLevel = LogEventLevel.Verbose)
    {
        var settings = new AuthenticatedGraylogSettings
        {
            Hostname = graylogHostname,
            IsLogCachingEnabled = isLogCachingEnabled,
            LogCacheEntriesLimit = logCacheEntriesLimit,
            MinimumLogEventLevel = restrictedToMinimumLevel
        };

        // Async moves writes to a background worker, and the sub-logger keeps this exclusion
        // filter scoped to the Graylog sink alone.
        _config.WriteTo.Async(c => c.Logger(s =>
            s.WriteTo.AuthenticatedGraylog(settings, webapiFactory, authenticationServiceFactory)
                .Filter.ByExcluding(e => ShouldFilterInfrastructureLogEvent(e, infrastructureLogLevel) || ShouldFilterMicrosoftLogEvent(e, microsoftLogLevel))));
    }

    private void ConfigureGraylog(
        string graylogHostname,
        int graylogPort,
        string userName,
        string password,
        LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
        LogEventLevel infrastructureLogLevel = LogEventLevel.Verbose,
        LogEventLevel microsoftLogLevel = LogEventLevel.Verbose)
    {
        // Sends over HTTP with SSL and the given credentials; the level is enforced in the Graylog
        // options.
        _config.WriteTo.Async(writeTo => writeTo.Logger(s => s.WriteTo.Graylog(new()
                {
                    HostnameOrAddress = graylogHostname,
                    Port = graylogPort,
                    UsernameInHttp = userName,
                    PasswordInHttp = password,
                    TransportType = TransportType.Http,
                    UseSsl = true,
                    MinimumLogEventLevel = restrictedToMinimumLevel
                }).Filter
                .ByExcluding(e => ShouldFilterInfrastructureLogEvent(e, infrastructureLogLevel) ||
                                                       ShouldFilterMicrosoftLogEvent(e, microsoftLogLevel))));
    }

    private void ConfigureFile(
        string applicationLogFilePath,
        LogEventLevel applicationLogLevel = LogEventLevel.Verbose,
        LogEventLevel infrastructureLogLevel = LogEventLevel.Verbose,
        LogEventLevel microsoftLogLevel = LogEventLevel.Verbose)
    {
        // Rolls to a new file at 10,000,000 bytes and keeps at most 10 files.
        _config.WriteTo.Async(writeTo => writeTo.Logger(s =>
            s.WriteTo.File(applicationLogFilePath, applicationLogLevel,
                    OutputTemplate,
                    fileSizeLimitBytes: 10000000,
                    rollOnFileSizeLimit: true,
                    retainedFileCountLimit: 10)
                .Filter.ByExcluding(e => ShouldFilterInfrastructureLogEvent(e, infrastructureLogLevel) || ShouldFilterMicrosoftLogEvent(e, microsoftLogLevel))));
    }

    private void ConfigureConsole(
        LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
        LogEventLevel infrastructureLogLevel = LogEventLevel.Verbose,
        LogEventLevel microsoftLogLevel = LogEventLevel.Verbose)
    {
        _config.WriteTo.Logger(s =>
            s.WriteTo.Console(restrictedToMinimumLevel, OutputTemplate))
            .Filter
            .ByExcluding(e => ShouldFilterInfrastructureLogEvent(e, infrastructureLogLevel) || ShouldFilterMicrosoftLogEvent(e, microsoftLogLevel));
    }

    /// <summary>
    /// Unlike ConfigureLevel, which falls back to Debug, an unlisted level throws here, which would
    /// abort construction.
    /// </summary>
    private static LogEventLevel MapConfigurationLevel(LogLevel level)
        => level switch
        {
            LogLevel.Debug => LogEventLevel.Debug,
            LogLevel.Notice => LogEventLevel.Information,
            LogLevel.Info => LogEventLevel.Information,
            LogLevel.Warn => LogEventLevel.Warning,
            LogLevel.Error => LogEventLevel.Error,
            _ => throw new ArgumentOutOfRangeException(nameof(level), level, null)
        };

    /// <summary>
    /// Serilog levels run Verbose &lt; Debug &lt; Information &lt; Warning &lt; Error &lt; Fatal,
    /// so the Verbose default filters nothing.
    /// </summary>
    private static bool ShouldFilterInfrastructureLogEvent(
        LogEvent e,
        LogEventLevel infrastructureLogLevel = LogEventLevel.Verbose)
    {
        // The matchers are built on each call, which runs once per event per sink. FromSource
        // matches the exact name or any name below it after a dot.
        var isMessaging = Matching.FromSource("QuadeTra.LiveStats.Messaging");
        var isDispatchers = Matching.FromSource("QuadeTra.LiveStats.Aggregation.Dispatchers");
        var isHeartbeatDispatcher = Matching.FromSource("QuadeTra.LiveStats.RemoteData.Heartbeat");
        // Example: threshold Warning and an Information event from
        // "QuadeTra.LiveStats.Messaging.Bus" gives true, so the event is dropped; a Warning event
        // from the same source is kept.
        return e.Level < infrastructureLogLevel
               && (isMessaging(e) || isDispatchers(e) || isHeartbeatDispatcher(e));
    }

    private static bool ShouldFilterMicrosoftLogEvent(
        LogEvent e,
        LogEventLevel microsoftLogLevel = LogEventLevel.Verbose)
    {
        var isMickrosoft = Matching.FromSource("Microsoft");
        // Same rule for any source under "Microsoft", using its own threshold.
        return e.Level < microsoftLogLevel && isMickrosoft(e);
    }
}
