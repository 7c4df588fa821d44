/*
 * Times one operation from construction until the first Dispose. Dispose stops the stopwatch and
 * passes the timing to Instrument.EndTiming for publishing.
 */
using System;
using System.Diagnostics;

namespace QuadeTra.LiveStats.Instrumentation.Model
{
    internal sealed class OperationTiming : IOperationTiming
    {
        private bool disposed;

        public string MetricName { get; }

        public MetricContext Context { get; }

        /// <summary>
        /// Null while the stopwatch runs. Dispose stops it before calling EndTiming, so EndTiming
        /// sees a value.
        /// </summary>
        public TimeSpan? Duration => stopwatch.IsRunning ? default(TimeSpan?) : stopwatch.Elapsed;

        public bool IsNested { get; }

        private readonly Stopwatch stopwatch;

        internal OperationTiming(string metricName, MetricContext context, bool isNested)
        {
            MetricName = metricName;
            Context = context;
            IsNested = isNested;
            stopwatch = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            // The flag makes later Dispose calls do nothing, so one timing is published once. It
            // is set only after EndTiming returns.
            if (!disposed)
            {
                stopwatch.Stop();
                Instrument.EndTiming(this);
                disposed = true;
            }
        }

        public override string ToString()
        {
            return string.Format("Operation Timing: Metric Name: {0}, Context: {1}.", MetricName, Context);
        }
    }
}
