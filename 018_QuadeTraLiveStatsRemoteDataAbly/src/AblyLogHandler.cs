/*
 * Forwards log output from the Ably client library into Microsoft.Extensions.Logging under the
 * AblyLogHandler category, mapping Ably's levels onto logger methods.
 */
using IO.Ably;
using Microsoft.Extensions.Logging;
using ILogger = IO.Ably.ILogger;
using LogLevel = IO.Ably.LogLevel;

namespace QuadeTra.LiveStats.RemoteData.Ably;

public class AblyLogHandler : ILoggerSink
{
    private readonly Microsoft.Extensions.Logging.ILogger _logger;

    public AblyLogHandler(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<AblyLogHandler>();
    }

    public void LogEvent(LogLevel level, string message)
    {
        switch (level)
        {
            case LogLevel.Debug:
                _logger.LogDebug(message);
                break;
            case LogLevel.Warning:
                _logger.LogWarning(message);
                break;
            case LogLevel.Error:
                _logger.LogError(message);
                break;
            // None is dropped. Any Ably level not listed here falls to the default branch and is
            // written at Debug.
            case LogLevel.None:
                break;
            default:
                _logger.LogDebug(message);
                break;
        }
    }
}
