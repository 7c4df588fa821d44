using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation.Publishers
{
    /// <summary>
    /// The measurements enumerable may be null and may be enumerated once by each publisher in
    /// turn.
    /// </summary>
    public interface IMeasurementsPublisher : IDisposable
    {
        /// <summary>
        /// Publish the provided set of measurement values. 
        /// </summary>
        /// <param name="measurementKey">Name of the measurement.</param>
        /// <param name="measurements">Set of measurements to record.</param>
        /// <param name="metricContext">A set of contextual dimensions to attach to the metric when publishing.</param>
        void PublishMeasurements(string measurementKey, IEnumerable<KeyValuePair<string, object>> measurements, MetricContext metricContext = null);
    }
}
