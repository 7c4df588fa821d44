/*
 * Turns a metric name and its optional context into the full key under which a timing, counter or
 * gauge is published.
 */
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation
{
    public interface IMetricKeyFormatter
    {
        string TimingKey(string metricName, MetricContext metricContext);

        string CounterKey(string metricName, MetricContext metricContext);

        string GaugeKey(string metricName, MetricContext metricContext);
    }
}
