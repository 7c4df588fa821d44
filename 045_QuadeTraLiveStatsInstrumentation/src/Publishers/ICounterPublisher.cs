using System;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation.Publishers
{
    /// <summary>
    /// Publishers are disposed by InstrumentationManager.Stop, and exceptions they throw are caught
    /// per call.
    /// </summary>
    public interface ICounterPublisher : IDisposable
    {
        /// <summary>
        /// Publish the provided counter at the specified value under the context provided.
        /// </summary>
        /// <param name="counterKey">Name of the counter to increment.</param>
        /// <param name="value">The amount by whcih to increment the counter.</param>
        /// <param name="metricContext">A set of contextual dimensions to attach to the metric when publishing.</param>
        void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null);

        /// <summary>
        /// Publish the provided counter at the specified value under the context provided.
        /// </summary>
        /// <param name="counterKey">Name of the counter to increment.</param>
        /// <param name="value">The amount by whcih to increment the counter.</param>
        /// <param name="metricContext">A set of contextual dimensions to attach to the metric when publishing.</param>
        void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null);
    }
}
