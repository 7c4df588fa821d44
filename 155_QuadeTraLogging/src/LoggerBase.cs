/*
 * Base class that reduces the ten ILogger calls to two hooks a subclass supplies: a per-level
 * enable check and a sink for formatted text. Each overload without an exception forwards with a
 * null exception. Each exception overload formats the message and passes the level, the exception
 * and the text to InternalLog. The enable flags only report IsLevelEnabled, and the logging
 * methods call InternalLog without consulting it.
 */
using System;

namespace QuadeTra.Logging
{
    public abstract class LoggerBase : ILogger
    {
        /// <summary>
        /// Answers all five Is...Enabled properties.
        /// </summary>
        protected abstract bool IsLevelEnabled(LogLevel level);

        /// <summary>
        /// Receives the level, the exception (null from the overloads without one) and the finished
        /// message text.
        /// </summary>
        protected abstract void InternalLog(LogLevel level, Exception exception, string logMessage);

        public bool IsErrorEnabled => IsLevelEnabled(LogLevel.Error);

        public bool IsWarnEnabled => IsLevelEnabled(LogLevel.Warn);

        public bool IsNoticeEnabled => IsLevelEnabled(LogLevel.Notice);

        public bool IsInfoEnabled => IsLevelEnabled(LogLevel.Info);

        public bool IsDebugEnabled => IsLevelEnabled(LogLevel.Debug);

        public void Error(string messageFormat, params object[] stringParts)
        {
            Error(null, messageFormat, stringParts);
        }

        public void Error(Exception exception, string messageFormat, params object[] stringParts)
        {
            // Formatting happens before InternalLog, so its cost is paid even when the subclass
            // drops the level.
            InternalLog(LogLevel.Error, exception, SafeFormatMessage(messageFormat, stringParts));
        }

        public void Warn(string messageFormat, params object[] stringParts)
        {
            Warn(null, messageFormat, stringParts);
        }

        public void Warn(Exception exception, string messageFormat, params object[] stringParts)
        {
            InternalLog(LogLevel.Warn, exception, SafeFormatMessage(messageFormat, stringParts));
        }

        public void Notice(string messageFormat, params object[] stringParts)
        {
            Notice(null, messageFormat, stringParts);
        }

        public void Notice(Exception exception, string messageFormat, params object[] stringParts)
        {
            InternalLog(LogLevel.Notice, exception, SafeFormatMessage(messageFormat, stringParts));
        }

        public void Info(string messageFormat, params object[] stringParts)
        {
            Info(null, messageFormat, stringParts);
        }

        public void Info(Exception exception, string messageFormat, params object[] stringParts)
        {
            InternalLog(LogLevel.Info, exception, SafeFormatMessage(messageFormat, stringParts));
        }

        public void Debug(string messageFormat, params object[] stringParts)
        {
            Debug(null, messageFormat, stringParts);
        }

        public void Debug(Exception exception, string messageFormat, params object[] stringParts)
        {
            InternalLog(LogLevel.Debug, exception, SafeFormatMessage(messageFormat, stringParts));
        }

        /// <summary>
        /// Formats with string.Format. On any exception, for example a {2} placeholder with only
        /// two arguments, it returns a fallback text that holds the raw format and the arguments
        /// joined by commas, so a logging call does not throw because of its arguments.
        /// </summary>
        protected virtual string SafeFormatMessage(string messageFormat, object[] stringParts)
        {
            try
            {
                return string.Format(messageFormat, stringParts);
            }
            catch
            {
                // string.Join would throw on a null array, so a null argument array becomes an
                // empty parts list.
                var parts = stringParts != null ? string.Join(",", stringParts) : string.Empty;
                return "STRING FORMATTING FAILED, invalid number of parameters to string parts passed in, fix calling code. Original message: " + messageFormat + ". Parts: " + parts;
            }
        }
    }
}
