/*
 * Bridges Microsoft.Extensions.Logging to the QuadeTra logger so that ILogger<T> consumers write
 * through one static QuadeTra logger per T. Log and IsEnabled use the same level mapping: Trace,
 * Debug and None go to Debug, Information to Info, Warning to Warn, and Critical and Error to
 * Error. Each message is built by calling the caller's formatter once inside the matching branch.
 * BeginScope writes an Info line and hands back no disposable scope.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using QuadeTra.Logging;

using Microsoft.Extensions.Logging;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Adapts Microsoft.Extensions.Logging calls to the QuadeTra logger for T, so library code that
    /// asks for ILogger&lt;T&gt; writes into the app's own log.
    /// </summary>
    public class MicrosoftLoggerWrapper<T> : ILogger<T> where T : class
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so every wrapper for the
        /// same T shares this logger, fetched when that closed type is first used.
        /// </summary>
        private static readonly QuadeTra.Logging.ILogger _geniusLogger = LoggerManager.GetLogger<T>();

        public void Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception exception,
            Func<TState, Exception, string> formatter)
        {
            // The target logger has no Trace, Critical or None level, so those are folded into
            // Debug or Error with a text prefix to keep the original level readable.
            switch (logLevel)
            {
                case LogLevel.Trace:
                    _geniusLogger.Debug(exception, "TRACE: " + formatter(state, exception));
                    break;
                case LogLevel.Debug:
                    _geniusLogger.Debug(exception, "DEBUG: " + formatter(state, exception));
                    break;
                case LogLevel.Information:
                    _geniusLogger.Info(exception, formatter(state, exception));
                    break;
                case LogLevel.Warning:
                    _geniusLogger.Warn(exception, formatter(state, exception));
                    break;
                case LogLevel.Error:
                    _geniusLogger.Error(exception, formatter(state, exception));
                    break;
                case LogLevel.Critical:
                    _geniusLogger.Error(exception, "CRITICAL: " + formatter(state, exception));
                    break;
                // None is still written, at Debug with a prefix, rather than dropped.
                case LogLevel.None:
                    _geniusLogger.Debug(exception, "NONE: " + formatter(state, exception));
                    break;
                default:
                    // Only reached for values outside the defined LogLevel members, such as a cast
                    // integer.
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        /// <summary>
        /// Trace and None follow the Debug switch and Critical follows Error, matching where Log
        /// sends them.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                    return _geniusLogger.IsDebugEnabled;
                case LogLevel.Debug:
                    return _geniusLogger.IsDebugEnabled;
                case LogLevel.Information:
                    return _geniusLogger.IsInfoEnabled;
                case LogLevel.Warning:
                    return _geniusLogger.IsWarnEnabled;
                case LogLevel.Error:
                    return _geniusLogger.IsErrorEnabled;
                case LogLevel.Critical:
                    return _geniusLogger.IsErrorEnabled;
                case LogLevel.None:
                    return _geniusLogger.IsDebugEnabled;
                default:
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // Each scope start writes this fixed Info line, whatever the state is.
            _geniusLogger.Info("Starting scoped log");

            // A plain object does not implement IDisposable, so the as-cast yields null and
            // callers receive null as their scope.
            var result = new object();
            return result as IDisposable;
        }
    }
}
