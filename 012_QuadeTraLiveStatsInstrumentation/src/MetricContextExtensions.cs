/*
 * Turns a metric context's key-value pairs into a tag dictionary, and returns null when the
 * context is null.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB
{
    using System.Collections.Generic;
    using System.Linq;
    using QuadeTra.LiveStats.Instrumentation.Model;
    
    internal static class MetricContextExtensions
    {
        public static IReadOnlyDictionary<string, string> ToTagDictionary(this MetricContext context)
        {
            return context?.ToDictionary(c => c.Key, c => c.Value);
        }
    }
}
