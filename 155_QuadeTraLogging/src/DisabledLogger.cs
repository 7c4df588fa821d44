/*
 * Supplies a logger that discards everything: every level reports disabled and every logging
 * method returns at once. LoggerImplementationBase hands out its shared instance before Start and
 * after Stop, and ThrottledLogger returns it for a key that is over its limit.
 */
using System;

namespace QuadeTra.Logging
{
    internal class DisabledLogger : ILogger
    {
        /// <summary>
        /// One shared instance is enough because the class keeps no state of its own.
        /// </summary>
        public static readonly ILogger Instance = new DisabledLogger();

        /// <summary>
        /// A false flag makes LoggerFacade skip this logger before it forwards a call.
        /// </summary>
        public bool IsErrorEnabled => false;
        public bool IsWarnEnabled => false;
        public bool IsNoticeEnabled => false;
        public bool IsInfoEnabled => false;
        public bool IsDebugEnabled => false;

        public void Error(string messageFormat, params object[] stringParts)
        {
        }

        public void Error(Exception exception, string messageFormat, params object[] stringParts)
        {
        }

        public void Warn(string messageFormat, params object[] stringParts)
        {
        }

        public void Warn(Exception exception, string messageFormat, params object[] stringParts)
        {
        }

        public void Notice(string messageFormat, params object[] stringParts)
        {
        }

        public void Notice(Exception exception, string messageFormat, params object[] stringParts)
        {
        }

        public void Info(string messageFormat, params object[] stringParts)
        {
        }

        public void Info(Exception exception, string messageFormat, params object[] stringParts)
        {
        }

        public void Debug(string messageFormat, params object[] stringParts)
        {
        }

        public void Debug(Exception exception, string messageFormat, params object[] stringParts)
        {
        }
    }
}
