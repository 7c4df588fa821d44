using System;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation.Publishers
{
    /// <summary>
    /// Receives keys that have already been formatted; exceptions are caught and logged by the
    /// caller.
    /// </summary>
    public interface IGaugePublisher : IDisposable
    {
        /// <summary>
        /// Publish the provided gauge value under the context provided.
        /// </summary>
        /// <param name="gaugeKey">Name of the gauge metric.</param>
        /// <param name="value">Value of the gauge to capture.</param>
        /// <param name="metricContext">A set of contextual dimensions to attach to the metric when publishing.</param>
        void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null);
    }
}
