/*
 * Publishes timing durations as single-field rows, with the duration given in milliseconds. A
 * minimum duration threshold is stored and exposed as a property, and null is read as zero.
 * PublishTiming writes each duration it receives.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers
{
    using System;
    using System.Collections.Generic;
    using QuadeTra.LiveStats.Instrumentation.Model;
    using QuadeTra.LiveStats.Instrumentation.Publishers;
    using Vibrant.InfluxDB.Client;

    internal sealed class InfluxDBTimingPublisher : InfluxDBPublisherBase, ITimingPublisher
    {
        public InfluxDBTimingPublisher(string database, InfluxClient influxClient, IReadOnlyDictionary<string, string> tags, TimeSpan? minimumDurationThreshold = null)
            : base(database, influxClient, tags)
        {
            this.MinimumDurationThreshold = minimumDurationThreshold ?? TimeSpan.Zero;
        }

        public TimeSpan MinimumDurationThreshold { get; }

        public void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null)
        {
            // TotalMilliseconds keeps fractions; for example, a duration of 1.5 seconds is written
            // as 1500.0 in the "value" field.
            Write(timingKey, "value", duration.TotalMilliseconds, metricContext);
        }
    }
}
