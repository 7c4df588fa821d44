using QuadeTra.Logging;
using Serilog;
using Serilog.Events;
using ILogger = QuadeTra.Logging.ILogger;
using LogLevel = QuadeTra.Logging.LogLevel;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

/// <summary>
/// Adapts the LoggerBase API to a Serilog logger carrying a type context.
/// </summary>
public sealed class SerilogLogger : LoggerBase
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

    protected override void InternalLog(
        LogLevel level,
        Exception exception,
        string logMessage)
    {
        // logMessage is passed as a Serilog message template, so any remaining {..} placeholders
        // are read as template tokens.
        _logger.Write(GetSerilogLevel(level), exception, logMessage);
    }

    private static LogEventLevel GetSerilogLevel(LogLevel level)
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
    /// With no arguments, the format string is returned as is, so Serilog receives its braces
    /// untouched.
    /// </summary>
    protected override string SafeFormatMessage(string messageFormat, object[] stringParts)
    {
        // Let Serilog handle param substitution! Throwing exceptions is an absolute nightmare, 
        // because Serilog performs deferred param substitution when it first gets the chance, and does it
        // silently by "only using what can be used" and ignoring the rest... It doesn't throw exceptions like
        // string.Format does when param counts don't match :weary:

        if (stringParts == null || stringParts.Length == 0)
        {
            return messageFormat;
        }

        return base.SafeFormatMessage(messageFormat, stringParts);
    }
}
