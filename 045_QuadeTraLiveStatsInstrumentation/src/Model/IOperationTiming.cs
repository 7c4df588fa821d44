/*
 * Describes one timed operation, which the caller ends by disposing it.
 */
using System;

namespace QuadeTra.LiveStats.Instrumentation.Model
{
    public interface IOperationTiming : IDisposable
    {
        string MetricName { get; }

        MetricContext Context { get; }

        TimeSpan? Duration { get; }

        bool IsNested { get; }
    }
}
