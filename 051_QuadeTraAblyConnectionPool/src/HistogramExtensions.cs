/*
 * Times a block of code into a histogram. Measure starts a stopwatch, and disposing the returned
 * object records the elapsed milliseconds, usually at the end of a using block.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Metrics;

namespace QuadeTra.Ably.ConnectionPool
{
    internal static class HistogramExtensions
    {
        public static IDisposable Measure(this Histogram<long> self)
        {
            return new HistogramMeasurement(self, new TagList());
        }

        public class HistogramMeasurement : IDisposable
        {
            private readonly Stopwatch _stopwatch;
            private readonly Histogram<long> _histogram;
            private readonly TagList _tagList;

            public HistogramMeasurement(Histogram<long> histogram, TagList tagList)
            {
                _histogram = histogram;
                _tagList = tagList;
                _stopwatch = Stopwatch.StartNew();
            }

            /// <summary>
            /// Each Dispose call records a value, so disposing twice records the measurement twice.
            /// </summary>
            public void Dispose()
            {
                _stopwatch?.Stop();
                _histogram?.Record(_stopwatch?.ElapsedMilliseconds ?? 0, _tagList);
            }
        }
    }
}
