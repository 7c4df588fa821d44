/*
 * Writes each gauge key, value and context as one log line at the level chosen at construction. It
 * holds nothing to release, so Dispose is empty.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation.LogPublishers
{
    internal sealed class LoggingGaugePublisher : LoggingPublisherBase, IGaugePublisher
    {
        public LoggingGaugePublisher(LogLevel levelToLogAt = LogLevel.Notice) : base(levelToLogAt)
        {
        
        }
        
        public void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null)
        {
            LogMessage("Instrumentation.Gauge. MetricName: {0}, Value: {1}, Context: {2}", gaugeKey, value, metricContext);
        }
        
        public void Dispose()
        {
        }
    }
}
