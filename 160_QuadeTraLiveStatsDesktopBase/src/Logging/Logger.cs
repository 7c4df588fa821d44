/*
 * Adapts Microsoft.Extensions.Logging's ILogger<T> onto a logger that LoggerManager returns for
 * type T. Each Log call first checks IsEnabled, which maps the six Microsoft levels onto four:
 * Trace and Debug become debug, and Critical becomes error. The message is then formatted once and
 * passed, together with the exception when one is present, to the matching method. None is always
 * disabled, and BeginScope returns null, so scopes carry no state.
 */
using QuadeTra.Logging;
using ILogger = QuadeTra.Logging.ILogger;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public sealed class Logger<T> : Microsoft.Extensions.Logging.ILogger<T>
{
    private readonly ILogger _logger;
    
    public Logger()
    {
        // The logger is looked up for T once per instance and kept for the instance's lifetime.
        _logger = LoggerManager.GetLogger(typeof(T));
    }
    
    public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, Microsoft.Extensions.Logging.EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        // Returning here means the formatter never runs for disabled levels, so no message string
        // is built.
        if (!IsEnabled(logLevel))
        {
            return;
        }

        switch (logLevel)
        {
            case Microsoft.Extensions.Logging.LogLevel.Trace:
            case Microsoft.Extensions.Logging.LogLevel.Debug:
                LogDebug(exception, formatter(state, exception));
                break;
            case Microsoft.Extensions.Logging.LogLevel.Information:
                LogInfo(exception, formatter(state, exception));
                break;
            case Microsoft.Extensions.Logging.LogLevel.Warning:
                LogWarn(exception, formatter(state, exception));
                break;
            case Microsoft.Extensions.Logging.LogLevel.Error:
            case Microsoft.Extensions.Logging.LogLevel.Critical:
                LogError(exception, formatter(state, exception));
                break;
            // Not reached, because IsEnabled already returned false for None.
            case Microsoft.Extensions.Logging.LogLevel.None:
                return;
            default:
                // Values outside the enum throw in IsEnabled first, so this branch is not reached
                // either.
                throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
        }
    }

    public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
    {
        return logLevel switch
        {
            Microsoft.Extensions.Logging.LogLevel.Trace => _logger.IsDebugEnabled,
            Microsoft.Extensions.Logging.LogLevel.Debug => _logger.IsDebugEnabled,
            Microsoft.Extensions.Logging.LogLevel.Information => _logger.IsInfoEnabled,
            Microsoft.Extensions.Logging.LogLevel.Warning => _logger.IsWarnEnabled,
            Microsoft.Extensions.Logging.LogLevel.Error => _logger.IsErrorEnabled,
            Microsoft.Extensions.Logging.LogLevel.Critical => _logger.IsErrorEnabled,
            Microsoft.Extensions.Logging.LogLevel.None => false,
            _ => throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null)
        };
    }

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull
    {
        // A using statement over this null result is legal and simply skips disposal.
        return null;
    }
    
    private void LogDebug(Exception? exception, string message)
    {
        // The exception overload is used only when an exception is given, so null is never passed
        // to it.
        if (exception != null)
        {
            _logger.Debug(exception, message);
            return;
        }
        
        _logger.Debug(message);
    }
    
    private void LogInfo(Exception? exception, string message)
    {
        if (exception != null)
        {
            _logger.Info(exception, message);
            return;
        } 
        
        _logger.Info(message);
    }

    private void LogWarn(Exception? exception, string message)
    {
        if (exception != null)
        {
            _logger.Warn(exception, message);
            return;
        } 
        
        _logger.Warn(message);
    }
    
    private void LogError(Exception? exception, string message)
    {
        if (exception != null)
        {
            _logger.Error(exception, message);
            return;
        } 
        
        _logger.Error(message);
    }
}
