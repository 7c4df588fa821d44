/*
 * Writes each counter change as one log line at the level chosen at construction instead of
 * sending it anywhere. It holds nothing to release, so Dispose is empty.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation.LogPublishers
{
    internal sealed class LoggingCounterPublisher : LoggingPublisherBase, ICounterPublisher
    {
        public LoggingCounterPublisher(LogLevel levelToLogAt = LogLevel.Notice) : base(levelToLogAt)
        {
        
        }
        
        public void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null)
        {
            LogMessage("Instrumentation.IncrementCounter. MetricName: {0}, Value: {1}, Context: {2}", counterKey, value, metricContext);
        }

        /// <summary>
        /// The value is logged exactly as passed, with no sign applied here. With the default of
        /// -1, a decrement shows as Value: -1.
        /// </summary>
        public void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null)
        {
            LogMessage("Instrumentation.DecrementCounter. MetricName: {0}, Value: {1}, Context: {2}", counterKey, value, metricContext);
        }
        public void Dispose()
        {
        }
    }
}
