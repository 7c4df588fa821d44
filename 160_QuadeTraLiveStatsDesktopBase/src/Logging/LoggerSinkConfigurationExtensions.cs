/*
 * Adds a Serilog sink-configuration extension so an authenticated Graylog sink can be attached
 * with WriteTo, like the built-in sinks.
 */
using Serilog;
using Serilog.Configuration;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public static class LoggerSinkConfigurationExtensions
{
    /// <summary>
    /// The minimum level from the settings is used both inside the sink and as the sink's
    /// restrictedToMinimumLevel.
    /// </summary>
    public static LoggerConfiguration AuthenticatedGraylog(
        this LoggerSinkConfiguration loggerSinkConfiguration,
        AuthenticatedGraylogSettings settings,
        Func<IWebapiClient> webapiFactory,
        Func<IAuthenticationService> authenticationServiceFactory) =>
        loggerSinkConfiguration.Sink(
            new AuthenticatedGraylogSink(settings, webapiFactory, authenticationServiceFactory),
            settings.MinimumLogEventLevel);
}
