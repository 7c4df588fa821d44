/*
 * Publishes counter changes as single-field InfluxDB rows under the counter key. Increments and
 * decrements both write the value to a field named "count".
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers
{
    using System.Collections.Generic;
    using QuadeTra.LiveStats.Instrumentation.Model;
    using QuadeTra.LiveStats.Instrumentation.Publishers;
    using Vibrant.InfluxDB.Client;

    internal sealed class InfluxDBCounterPublisher : InfluxDBPublisherBase, ICounterPublisher
    {
        public InfluxDBCounterPublisher(string database, InfluxClient influxClient, IReadOnlyDictionary<string, string> tags) : base(database, influxClient, tags)
        {
        }
        public void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null)
        {
            Write(counterKey, "count", value, metricContext);
        }

        /// <summary>
        /// The value is written with the sign it has, so only the default is negative; for example,
        /// PublishDecrementCounter("jobs", 5) writes +5, not -5.
        /// </summary>
        public void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null)
        {
            Write(counterKey, "count", value, metricContext);
        }
    }
}
