/*
 * Returned in place of a real timing when instrumentation is not initialized. Its duration is
 * always null and Dispose does nothing, so a using block around it records nothing.
 */
using System;

namespace QuadeTra.LiveStats.Instrumentation.Model
{
    internal sealed class EmptyOperationTiming : IOperationTiming
    {
        private readonly TimeSpan? duration;

        public string MetricName { get; }

        public MetricContext Context { get; }

        public TimeSpan? Duration => duration;

        public bool IsNested { get; }
        
        public EmptyOperationTiming()
        {
            MetricName = "Empty Operation Timing - Enable Instrumentation to enable timings";
            Context = null;
            duration = default(TimeSpan?);
            IsNested = false;
        }

        public void Dispose()
        {
        }
    }
}
