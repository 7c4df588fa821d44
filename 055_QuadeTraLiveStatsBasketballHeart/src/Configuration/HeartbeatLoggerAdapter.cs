/*
 * Adapts Microsoft.Extensions.Logging calls to the QuadeTra logger by folding the six framework
 * levels into four QuadeTra calls: Critical and Error become Error, Warning becomes Warn,
 * Information becomes Info, and Debug and Trace become Debug. Level filtering is left to the
 * QuadeTra logger, because every level except None counts as enabled. Each private helper chooses
 * the exception-taking overload only when an exception is present.
 */
using System;
using QuadeTra.Logging;
using Microsoft.Extensions.Logging;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace QuadeTra.LiveStats.Basketball.Heartbeat.Configuration
{
    /// <summary>
    /// Bridges Microsoft.Extensions.Logging to the QuadeTra logger, named after this adapter's
    /// closed generic type.
    /// </summary>
    public class HeartbeatLoggerAdapter<T> : ILogger<T>
    {
        private readonly QuadeTra.Logging.ILogger _logger;

        public HeartbeatLoggerAdapter()
        {
            _logger = LoggerManager.GetLogger(GetType());
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            // The formatter is not called for None, so no message text is built for it.
            if(!IsEnabled(logLevel)) return;

            switch(logLevel)
            {
                case LogLevel.Critical:
                case LogLevel.Error:
                    LogError(exception, formatter(state, exception));
                    break;
                case LogLevel.Warning:
                    LogWarn(exception, formatter(state, exception));
                    break;
                case LogLevel.Information:
                    LogInfo(exception, formatter(state, exception));
                    break;
                case LogLevel.Debug:
                case LogLevel.Trace:
                    LogDebug(exception, formatter(state, exception));
                    break;
                case LogLevel.None:
                    break;
                default:
                    // Reached only for values outside the defined LogLevel members, such as a cast
                    // integer.
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            // Every level except None reports enabled, so callers always build their messages and
            // the QuadeTra logger decides what is written.
            return logLevel != LogLevel.None;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // No scope is created for the state given.
            return null;
        }

        private void LogDebug(Exception exception, string message)
        {
            if (exception != null)
            {
                _logger.Debug(exception, message);
            }
            else
            {
                _logger.Debug(message);
            }
        }

        private void LogInfo(Exception exception, string message)
        {
            if(exception != null)
            {
                _logger.Info(exception, message);
            }
            else
            {
                _logger.Info(message);
            }
        }

        private void LogWarn(Exception exception, string message)
        {
            if (exception != null)
            {
                _logger.Warn(exception, message);
            }
            else
            {
                _logger.Warn(message);
            }
        }

        private void LogError(Exception exception, string message)
        {
            if (exception != null)
            {
                _logger.Error(exception, message);
            }
            else
            {
                _logger.Error(message);
            }
        }
    }
}
