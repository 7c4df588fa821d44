/*
 * Declares the logging contract: one enable flag per level and, for each level, a call with and
 * without an exception, each taking a format string plus arguments. LoggerFacade, LoggerBase and
 * DisabledLogger implement it.
 */
using System;

namespace QuadeTra.Logging
{
    public interface ILogger
    {
        /// <summary>
        /// A caller can test a flag to avoid formatting work. LoggerFacade tests the matching flag
        /// of each backend logger before it forwards a call.
        /// </summary>
        bool IsErrorEnabled { get; }

        bool IsWarnEnabled { get; }

        bool IsNoticeEnabled { get; }

        bool IsInfoEnabled { get; }

        bool IsDebugEnabled { get; }

        void Error(string messageFormat, params object[] stringParts);

        void Error(Exception exception, string messageFormat, params object[] stringParts);

        void Warn(string messageFormat, params object[] stringParts);

        void Warn(Exception exception, string messageFormat, params object[] stringParts);

        void Notice(string messageFormat, params object[] stringParts);

        void Notice(Exception exception, string messageFormat, params object[] stringParts);

        void Info(string messageFormat, params object[] stringParts);

        void Info(Exception exception, string messageFormat, params object[] stringParts);

        void Debug(string messageFormat, params object[] stringParts);

        void Debug(Exception exception, string messageFormat, params object[] stringParts);
    }
}
