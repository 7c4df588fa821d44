using System;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation.Publishers
{
    /// <summary>
    /// The threshold is checked by Instrument before PublishTiming is called, so implementations do
    /// not need to filter.
    /// </summary>
    public interface ITimingPublisher : IDisposable
    {
        /// <summary>
        /// Minimum Duration Threshold to report on, reporting on smaller values can become exponential as almost all values are larger than zero.
        /// </summary>
        TimeSpan MinimumDurationThreshold { get; }

        /// <summary>
        /// Publish the provided timing value under the context provided.
        /// </summary>
        /// <param name="timingKey">Name of the timing metric.</param>
        /// <param name="duration">Value of the timing metric to capture.</param>
        /// <param name="metricContext">A set of contextual dimensions to attach to the metric when publishing.</param>
        void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null);
    }
}
