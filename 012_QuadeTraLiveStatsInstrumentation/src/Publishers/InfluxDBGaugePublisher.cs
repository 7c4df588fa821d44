/*
 * Publishes gauge readings as single-field rows under the gauge key. Shared tagging and writing
 * come from the publisher base.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers
{
    using System.Collections.Generic;

    using Vibrant.InfluxDB.Client;

    using QuadeTra.LiveStats.Instrumentation.Model;
    using QuadeTra.LiveStats.Instrumentation.Publishers;

    internal sealed class InfluxDBGaugePublisher : InfluxDBPublisherBase, IGaugePublisher
    {
        public InfluxDBGaugePublisher(string database, InfluxClient client, IReadOnlyDictionary<string, string> tags)
            : base(database, client, tags)
        {
        }

        public void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null)
        {
            // The reading is stored as a double in a field named "value", the same field name the
            // timing publisher uses.
            this.Write(gaugeKey, "value", value, metricContext);
        }
    }
}
