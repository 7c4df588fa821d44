/*
 * Base for the InfluxDB publishers. It holds the client, the target database and the default tags,
 * and it turns each metric into a DynamicInfluxRow. Subclasses either pass a single field, which
 * is wrapped in a row, or pass a prepared row. Every row gets the default tags and then the metric
 * context tags before it goes to WriteAsync. Disposing the publisher disposes the client it was
 * given.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers
{
    using System;
    using System.Collections.Generic;

    using Vibrant.InfluxDB.Client;
    using Vibrant.InfluxDB.Client.Rows;

    using QuadeTra.LiveStats.Instrumentation.Model;

    internal abstract class InfluxDBPublisherBase : IDisposable
    {
        private readonly InfluxClient influxClient;

        private readonly string database;

        private readonly IReadOnlyDictionary<string, string> defaultTags;

        protected InfluxDBPublisherBase(string database, InfluxClient influxClient, IReadOnlyDictionary<string, string> tags = null)
        {
            // A null or empty database is rejected, as is a null client below.
            if (string.IsNullOrEmpty(database))
            {
                throw new ArgumentException("database");
            }

            if (influxClient == null)
            {
                throw new ArgumentNullException("influxClient");
            }

            this.influxClient = influxClient;
            this.database = database;
            // A null tag set becomes an empty one, so AddTags can always enumerate it.
            this.defaultTags = tags ?? new Dictionary<string, string>();
        }

        protected void Write(string measurementName, string fieldName, object value,
            MetricContext metricContext = null)
        {
            var row = new DynamicInfluxRow();
            row.Fields.Add(fieldName, value);
            this.Write(measurementName, row, metricContext);
        }

        protected void Write(string measurementName, DynamicInfluxRow influxRow,
            MetricContext metricContext = null)
        {
            // Default tags are applied first, so a context tag with the same key overwrites them;
            // for example, default env=prod plus context env=test gives env=test.
            AddTags(influxRow, this.defaultTags);
            AddTags(influxRow, metricContext?.ToTagDictionary() ?? new Dictionary<string, string>());

            // A row is sent on every call, with no batching.
            this.influxClient.WriteAsync(this.database, measurementName, new[] { influxRow });
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The client is disposed whatever value disposing has.
            this.influxClient.Dispose();
        }

        private static void AddTags(DynamicInfluxRow influxRow, IReadOnlyDictionary<string, string> tagsToAdd)
        {
            foreach (var tag in tagsToAdd)
            {
                // The indexer assigns rather than adds, so a repeated key overwrites the earlier
                // value instead of throwing.
                influxRow.Tags[tag.Key] = tag.Value;
            }
        }
    }
}
