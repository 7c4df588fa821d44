/*
 * Adds one logging publisher each for timings, counters and gauges, all at the same log level. A
 * null timing threshold becomes zero, and no measurements publisher is added.
 */
using System;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation.LogPublishers
{
    public static class LoggingConfigurationExtensions
    {
        public static InstrumentationConfigurationBuilder WithLoggingPublishers(this InstrumentationConfigurationBuilder builder,
            LogLevel levelToLogAt = LogLevel.Notice, TimeSpan? minimumTimingThreshold = null)
        {
            builder.WithTimerPublisher(new LoggingTimingPublisher(minimumTimingThreshold, levelToLogAt));
            builder.WithCounterPublisher(new LoggingCounterPublisher(levelToLogAt));
            builder.WithGaugePublisher(new LoggingGaugePublisher(levelToLogAt));
            return builder;
        }
    }
}
