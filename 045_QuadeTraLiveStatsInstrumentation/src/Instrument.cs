using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation
{
    /// <summary>
    /// Exposes methods which can be used to record Gauges, Counters and Timings
    /// </summary>
    public static class Instrument
    {
        /// <summary>
        /// Logger for client messages
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(Instrument));

        /// <summary>
        /// Record a Gauge
        /// </summary>
        /// <param name="metricName">Hierarchical name of the metric</param>
        /// <param name="value">Value of the gauge</param>
        /// <param name="metricContext">Context to add extra dimensions onto the resultant metric key.</param>
        public static void Gauge(string metricName, double value, MetricContext metricContext = null)
        {
            // Every recording method returns silently until Initialize has been called, so calls
            // made during startup are lost.
            if (!InstrumentationManager.Initialized)
                return;
            var key = InstrumentationConfigurationStore.Configuration.KeyFormatter.GaugeKey(metricName, metricContext);
            foreach (var gaugePublisher in InstrumentationConfigurationStore.Configuration.GaugePublishers)
            {
                // Each publisher is isolated: one failure is logged and the remaining publishers
                // still receive the metric.
                try
                {
                    gaugePublisher.PublishGauge(key, value, metricContext);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, string.Format("Error logging gauge. Key: {0}, Value: {1}", key, value));
                }
            }
        }

        /// <summary>
        /// Record an increment of a counter
        /// </summary>
        /// <param name="metricName">Hierarchical name of the metric</param>
        /// <param name="incrementBy">The amount by which to increment the counter</param>
        /// <param name="metricContext">Context to add extra dimensions onto the resultant metric key.</param>
        public static void IncrementCounter(string metricName, int incrementBy = 1, MetricContext metricContext = null)
        {
            if (!InstrumentationManager.Initialized)
                return;
            var key = InstrumentationConfigurationStore.Configuration.KeyFormatter.CounterKey(metricName, metricContext);
            foreach (var counterPublisher in InstrumentationConfigurationStore.Configuration.CounterPublishers)
            {
                try
                {
                    counterPublisher.PublishIncrementCounter(key, incrementBy, metricContext);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, string.Format("Error incrementing counter. Key: {0}, IncrementBy: {1}", key,incrementBy));
                }
            }
        }


        /// <summary>
        /// Record a decrement of a counter
        /// </summary>
        /// <param name="metricName">Hierarchical name of the metric</param>
        /// <param name="decrementBy">The amount by which to increment the counter</param>
        /// <param name="metricContext">Context to add extra dimensions onto the resultant metric key.</param>
        public static void DecrementCounter(string metricName, int decrementBy = -1, MetricContext metricContext = null)
        {
            if (!InstrumentationManager.Initialized)
                return;
            var key = InstrumentationConfigurationStore.Configuration.KeyFormatter.CounterKey(metricName, metricContext);
            foreach (var counterPublisher in InstrumentationConfigurationStore.Configuration.CounterPublishers)
            {
                try
                {
                    counterPublisher.PublishDecrementCounter(key, decrementBy, metricContext);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, string.Format("Error decrementing counter. Key: {0}, IncrementBy: {1}", key, decrementBy));
                }
            }
        }

        /// <summary>
        /// Record a timing
        /// </summary>
        /// <param name="metricName">Hierarchical name of the metric</param>
        /// <param name="duration">The duration of the metric here</param>
        /// <param name="metricContext">Context to add extra dimensions onto the resultant metric key.</param>
        public static void Timing(string metricName, TimeSpan duration, MetricContext metricContext = null)
        {
            if (!InstrumentationManager.Initialized)
                return;
            var key = InstrumentationConfigurationStore.Configuration.KeyFormatter.TimingKey(metricName, metricContext);
            foreach (var timingPublisher in InstrumentationConfigurationStore.Configuration.TimingPublishers)
            {
                //We have to be careful about not logging too much, the more we log the slower the whole thing becomes
                if (duration >= timingPublisher.MinimumDurationThreshold)
                {
                    try
                    {
                        timingPublisher.PublishTiming(key, duration, metricContext);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, string.Format("Error logging timing. Key: {0}, IncrementBy: {1}", key, duration));
                    }
                }
            }
        }

        /// <summary>
        /// Begin tranacking a timing for the specified metric.
        /// </summary>
        /// <param name="metricName"></param>
        /// <param name="metricTimingContext"></param>
        public static IOperationTiming BeginTiming(string metricName, MetricContext metricTimingContext = null, bool isNested = false)
        {
            // Callers always get something disposable, so a using block works before
            // initialization; disposing the empty timing records nothing.
            if (!InstrumentationManager.Initialized)
                return new EmptyOperationTiming();
            var timing = new OperationTiming(metricName, metricTimingContext, isNested);
            var startDelegate = InstrumentationConfigurationStore.Configuration.OnStartTiming;
            // The start callback runs on the caller's thread after the stopwatch has started, so
            // its own cost is included in the duration.
            startDelegate?.Invoke(timing);
            return timing;
        }

        /// <summary>
        /// Complete timing recording for the specified timing
        /// </summary>
        /// <param name="operationTiming"></param>
        internal static void EndTiming(IOperationTiming operationTiming)
        {
            // Duration is null while the stopwatch is still running; this guards against recording
            // an unfinished timing.
            if (!operationTiming.Duration.HasValue)
            {
                Logger.Warn("OperationTiming had no duration on completion. MetricName: {0}, Context: {1}", operationTiming.MetricName, operationTiming.Context);
                return;
            }
            // The end callback runs only after the timing has gone to every publisher, and it is
            // skipped when the duration is missing.
            Timing(operationTiming.MetricName, operationTiming.Duration.Value, operationTiming.Context);
            var endDelegate = InstrumentationConfigurationStore.Configuration.OnEndTiming;
            endDelegate?.Invoke(operationTiming);
        }

        /// <summary>
        /// Record a set of measurements that can have any attached values.
        /// </summary>
        /// <param name="metricName">Hierarchical name of the metric</param>
        /// <param name="measurements">The set of values to record</param>
        /// <param name="metricContext">Context to add extra dimensions onto the resultant metric key.</param>
        public static void Measurements(string metricName, IEnumerable<KeyValuePair<string, object>> measurements, MetricContext metricContext = null)
        {
            if (!InstrumentationManager.Initialized)
                return;
            // Measurements use the gauge key format, so they share the ".Gauges.<name>.value"
            // form.
            var key = InstrumentationConfigurationStore.Configuration.KeyFormatter.GaugeKey(metricName, metricContext);
            foreach (var gaugePublisher in InstrumentationConfigurationStore.Configuration.MeasurementsPublishers)
            {
                try
                {
                    gaugePublisher.PublishMeasurements(key, measurements, metricContext);
                }
                catch (Exception ex)
                {
                    // Concatenation is used here rather than formatting, so a null measurements
                    // argument cannot throw while the error is logged.
                    Logger.Error(ex, "Error logging measurement values. Key: " + key + ", Values: " + (measurements?.ToString() ?? string.Empty));
                }
            }
        }
    }
}
