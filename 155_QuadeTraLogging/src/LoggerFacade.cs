/*
 * Per-type logger that fans each call out to every registered backend. For each backend it asks
 * for that backend's logger for the stored type and forwards the call only when that logger has
 * the level enabled. A level flag is true when any backend's logger has that level on. The backend
 * list is an array that is replaced whole on add or clear, so an enumeration already running keeps
 * the array it started with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.Logging
{
    internal class LoggerFacade : ILogger
    {
        private readonly Type type;
        /// <summary>
        /// Replaced, never changed in place; the constructor sets it to an empty array.
        /// </summary>
        private ILoggerImplementation[] loggerImplementations;

        public LoggerFacade(Type type)
        {
            this.type = type;
            // Without this the array would be null, and Append in AddLoggerImplementation and
            // Select in GetLoggers would throw.
            ClearLoggerImplementations();
        }

        /// <summary>
        /// With no backends registered this is false, because Any on an empty sequence is false.
        /// </summary>
        public bool IsErrorEnabled => GetLoggers().Any(x => x.IsErrorEnabled);

        public bool IsWarnEnabled => GetLoggers().Any(x => x.IsWarnEnabled);

        public bool IsNoticeEnabled => GetLoggers().Any(x => x.IsNoticeEnabled);

        public bool IsInfoEnabled => GetLoggers().Any(x => x.IsInfoEnabled);

        public bool IsDebugEnabled => GetLoggers().Any(x => x.IsDebugEnabled);

        public void Error(string messageFormat, params object[] stringParts)
        {
            // The overloads without an exception pass null to the exception overload.
            Error(null, messageFormat, stringParts);
        }

        public void Error(Exception exception, string messageFormat, params object[] stringParts)
        {
            // Each backend's GetLogger is called on every log call. LoggerImplementationBase
            // caches loggers per type, and before Start or after Stop it returns the disabled
            // logger, whose false flag skips it here.
            foreach (var logger in GetLoggers())
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(exception, messageFormat, stringParts);
                }
            }
        }

        public void Warn(string messageFormat, params object[] stringParts)
        {
            Warn(null, messageFormat, stringParts);
        }

        public void Warn(Exception exception, string messageFormat, params object[] stringParts)
        {
            foreach (var logger in GetLoggers())
            {
                if (logger.IsWarnEnabled)
                {
                    logger.Warn(exception, messageFormat, stringParts);
                }
            }
        }

        public void Notice(string messageFormat, params object[] stringParts)
        {
            Notice(null, messageFormat, stringParts);
        }

        public void Notice(Exception exception, string messageFormat, params object[] stringParts)
        {
            foreach (var logger in GetLoggers())
            {
                if (logger.IsNoticeEnabled)
                {
                    logger.Notice(exception, messageFormat, stringParts);
                }
            }
        }

        public void Info(string messageFormat, params object[] stringParts)
        {
            Info(null, messageFormat, stringParts);
        }

        public void Info(Exception exception, string messageFormat, params object[] stringParts)
        {
            foreach (var logger in GetLoggers())
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info(exception, messageFormat, stringParts);
                }
            }
        }

        public void Debug(string messageFormat, params object[] stringParts)
        {
            Debug(null, messageFormat, stringParts);
        }

        public void Debug(Exception exception, string messageFormat, params object[] stringParts)
        {
            foreach (var logger in GetLoggers())
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(exception, messageFormat, stringParts);
                }
            }
        }

        /// <summary>
        /// The backend GetLogger calls run lazily while the result is enumerated, but the array is
        /// read when this method is called.
        /// </summary>
        private IEnumerable<ILogger> GetLoggers()
        {
            return loggerImplementations
                .Select(loggerImplementation => loggerImplementation.GetLogger(type));
        }

        public void AddLoggerImplementation(ILoggerImplementation loggerImplementation)
        {
            // Builds a new array with the backend at the end. Adding the same backend twice makes
            // every call reach it twice.
            loggerImplementations = loggerImplementations.Append(loggerImplementation).ToArray();
        }

        public void ClearLoggerImplementations()
        {
            // Shutdown calls this. Afterwards the facade logs nowhere and every flag is false
            // until a backend is added again.
            loggerImplementations = new ILoggerImplementation[] { };
        }
    }
}
