/*
 * Forwards metric calls from SignalR clients to the static Instrument API, turning optional tag
 * pairs into a MetricContext. A timer spans two calls: StartTimer stores a running timing under
 * its metric name, and EndTimer removes and disposes it, which ends the measurement.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.Hubs.Instrumentation
{
    public class InstrumentationHub : Hub
    {
        /// <summary>
        /// Static because SignalR creates a new hub instance for each call, and the start and end
        /// of a timer must meet across those instances. Keys are metric names alone and are shared
        /// across every connection.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IOperationTiming> Timers = new ConcurrentDictionary<string, IOperationTiming>();

        public void Gauge(RequestMetadata requestMetadata, string metricName, double value, KeyValuePair<string, string>[] tags = null)
        {
            Instrument.Gauge(metricName, value, CreateMetricContext(tags));
        }

        public void Measurements(RequestMetadata requestMetadata, string metricName, KeyValuePair<string,object>[] values, KeyValuePair<string,string>[] tags = null)
        {
            Instrument.Measurements(metricName, values, CreateMetricContext(tags));
        }

        public void IncrementCounter(RequestMetadata requestMetadata, string metricName, int incrementBy = 1, KeyValuePair<string, string>[] tags = null)
        {
            Instrument.IncrementCounter(metricName, incrementBy, CreateMetricContext(tags));
        }

        public void DecrementCounter(RequestMetadata requestMetadata, string metricName, int decrementBy = -1, KeyValuePair<string, string>[] tags = null)
        {
            Instrument.DecrementCounter(metricName, decrementBy, CreateMetricContext(tags));
        }

        public void StartTimer(RequestMetadata requestMetadata, string metricName, KeyValuePair<string,string>[] tags = null, bool isNested = false)
        {
            // If a timer with the same name is already running, TryAdd keeps the first entry.
            Timers.TryAdd(metricName, Instrument.BeginTiming(metricName, CreateMetricContext(tags), isNested));
        }

        public void EndTimer(RequestMetadata requestMetadata, string metricName)
        {
            // An unknown or already-ended name does nothing.
            if (Timers.TryRemove(metricName, out var timer))
                timer.Dispose();
        }

        public static MetricContext CreateFixtureIdContext(string fixtureId)
        {
            return CreateMetricContext("FixtureId", fixtureId);
        }

        public static MetricContext CreateMetricContext(string key, string value)
        {
            return CreateMetricContext(new KeyValuePair<string, string>[] {new KeyValuePair<string, string>(key, value) });
        }

        /// <summary>
        /// Null or empty tags give a null context rather than an empty one. Otherwise each pair is
        /// added in turn, so [("FixtureId","42")] yields a context with one entry.
        /// </summary>
        public static MetricContext CreateMetricContext(IReadOnlyCollection<KeyValuePair<string,string>> tags)
        {
            if (tags == null || tags.Count == 0)
                return null;

            MetricContext context = new MetricContext();
            foreach (var tag in tags) context.Add(tag.Key, tag.Value);

            return context;
        }
    }
}
