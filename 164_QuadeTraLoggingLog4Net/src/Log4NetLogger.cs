/*
 * Adapts a log4net ILog to the LoggerBase contract. Both the enabled-level check and the write
 * call turn the LogLevel into a log4net Level through one shared mapping. They then call the
 * logger wrapped by the ILog.
 */
using System;
using log4net;
using log4net.Core;
using QuadeTra.Logging;

namespace QuadeTra.Logging.Log4Net
{
    public class Log4NetLogger : LoggerBase
    {
        private readonly ILog log;

        public Log4NetLogger(ILog log)
        {
            this.log = log;
        }

        protected override bool IsLevelEnabled(LogLevel level)
        {
            return log.Logger.IsEnabledFor(GetLog4NetLevel(level));
        }

        protected override void InternalLog(LogLevel level, Exception exception, string logMessage)
        {
            // The exception goes to log4net as its own argument and is not folded into the message
            // text.
            log.Logger.Log(null, GetLog4NetLevel(level), logMessage, exception);
        }

        private static Level GetLog4NetLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Error:
                    return Level.Error;
                case LogLevel.Warn:
                    return Level.Warn;
                case LogLevel.Notice:
                    return Level.Notice;
                case LogLevel.Info:
                    return Level.Info;
                case LogLevel.Debug:
                    return Level.Debug;
                // Any LogLevel value without a case here throws, so neither a level check nor a
                // write goes ahead for it.
                default:
                    throw new ArgumentOutOfRangeException("level", level, null);
            }
        }
    }
}
