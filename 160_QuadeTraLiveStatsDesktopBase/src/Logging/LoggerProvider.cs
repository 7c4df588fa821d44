/*
 * Entry point that starts and stops the shared LoggerManager and registers a Serilog-backed
 * implementation with it. A Serilog implementation is added only when at least one of file,
 * console or Graylog logging is enabled in the environment configuration. The same class also
 * serves as a Microsoft.Extensions.Logging provider.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Logging;
using Microsoft.Extensions.Logging;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public sealed class LoggerProvider : ILoggerProvider
{
    public static void StartLogger() => LoggerManager.Start();

    public static void StopLogger() => LoggerManager.Shutdown();

    public static void AddSerilogLogger(
        LoggerContext context,
        EnvironmentConfiguration configuration)
    {
        // With all three outputs disabled, no Serilog implementation is added to LoggerManager.
        if (!configuration.IsFileLoggingEnabled
            && !configuration.IsConsoleLoggingEnabled
            && !configuration.IsGraylogEnabled)
        {
            return;
        }

        LoggerManager.AddLogger(new SerilogImplementation(context, configuration));
    }

    /// <summary>
    /// The category name is ignored; every call returns a new logger of the same type.
    /// </summary>
    public ILogger CreateLogger(string categoryName) => new Logger<ILogger>();

    /// <summary>
    /// Nothing is owned here, so there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
