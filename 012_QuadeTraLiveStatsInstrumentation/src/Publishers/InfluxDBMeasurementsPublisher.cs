/*
 * Publishes several named values as one InfluxDB row, so a single point can carry many fields.
 * Tags and the write itself come from the publisher base.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers
{
    using System.Collections.Generic;

    using Vibrant.InfluxDB.Client;
    using Vibrant.InfluxDB.Client.Rows;

    using QuadeTra.LiveStats.Instrumentation.Model;
    using QuadeTra.LiveStats.Instrumentation.Publishers;

    internal class InfluxDBMeasurementsPublisher : InfluxDBPublisherBase, IMeasurementsPublisher
    {
        public InfluxDBMeasurementsPublisher(string database, InfluxClient influxClient,
            IReadOnlyDictionary<string, string> tags = null) 
            : base(database, influxClient, tags)
        {
        }

        public void PublishMeasurements(string measurementKey, IEnumerable<KeyValuePair<string, object>> measurements,
            MetricContext metricContext = null)
        {
            var measurementRow = new DynamicInfluxRow();
            // Each pair becomes one field in the same row; for example, {cpu: 0.5, mem: 120}
            // yields one point with two fields.
            foreach (var measurement in measurements)
            {
                measurementRow.Fields.Add(measurement.Key, measurement.Value);
            }

            // The row-based Write overload adds the default and context tags before sending the
            // row.
            this.Write(measurementKey, measurementRow, metricContext);
        }
    }
}
