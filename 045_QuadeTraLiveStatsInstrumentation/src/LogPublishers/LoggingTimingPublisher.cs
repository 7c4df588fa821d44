/*
 * Logs each timing at a fixed level. Instrument.Timing skips this publisher for any duration below
 * MinimumDurationThreshold.
 */
using System;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation.LogPublishers
{
    internal sealed class LoggingTimingPublisher : LoggingPublisherBase, ITimingPublisher
    {
        public TimeSpan MinimumDurationThreshold { get; }
        
        /// <summary>
        /// Supplying only a level chains to the other constructor with a null threshold.
        /// </summary>
        public LoggingTimingPublisher(LogLevel levelToLogAt = LogLevel.Notice) : this(null, levelToLogAt)
        {
        }

        public LoggingTimingPublisher(TimeSpan? minimumDurationThreshold = null, LogLevel levelToLogAt = LogLevel.Notice) : base(levelToLogAt)
        {
            // A null threshold becomes TimeSpan.Zero, so every duration of zero or more passes the
            // check in Instrument.Timing and is logged.
            MinimumDurationThreshold = minimumDurationThreshold ?? TimeSpan.Zero;
        }
        
        public void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null)
        {
            LogMessage("Instrumentation.Timing. MetricName: {0}, Duration: {1}, Context: {2}", timingKey, duration, metricContext);
        }

        public void Dispose()
        {
        }
    }
}
