/*
 * Base for the logging publishers: it fixes one log level at construction and sends every
 * formatted message to the logger method for that level.
 */
using System;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation.LogPublishers
{
    internal class LoggingPublisherBase
    {
        private readonly ILogger logger;
        private readonly LogLevel levelToLogAt;

        protected LoggingPublisherBase(LogLevel levelToLogAt)
        {
            this.levelToLogAt = levelToLogAt;
            // Every subclass, including the gauge and timing publishers, logs through the logger
            // obtained for LoggingCounterPublisher. All their lines therefore appear under that
            // one logger.
            logger = LoggerManager.GetLogger<LoggingCounterPublisher>();
        }

        protected void LogMessage(string messageFormat, params object[] stringParts)
        {
            switch (levelToLogAt)
            {
                case LogLevel.Error:
                    logger.Error(messageFormat, stringParts);
                    break;
                case LogLevel.Warn:
                    logger.Warn(messageFormat, stringParts);
                    break;
                case LogLevel.Notice:
                    logger.Notice(messageFormat, stringParts);
                    break;
                case LogLevel.Info:
                    logger.Info(messageFormat, stringParts);
                    break;
                case LogLevel.Debug:
                    logger.Debug(messageFormat, stringParts);
                    break;
                // Any level other than the five handled here makes every LogMessage call throw.
                // The constructor does not check the level, so this shows up only when the first
                // metric is published, where Instrument catches and logs it.
                default:
                    throw new NotSupportedException("Specified log level is not supported.");
            }
        }
    }
}
