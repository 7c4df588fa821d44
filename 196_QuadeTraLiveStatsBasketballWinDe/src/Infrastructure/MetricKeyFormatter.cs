/*
 * Builds metric keys under an Apps.<cleaned application name> prefix, followed by a Timers,
 * Counters or Gauges segment. The metric context argument is not used by any of the three.
 */
using System;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class MetricKeyFormatter : IMetricKeyFormatter
    {
        private readonly string baseMetricKey;

        public MetricKeyFormatter(string applicationName)
        {
            // The prefix is computed once; for example, application name Stats[2] gives
            // Apps.Stats.
            baseMetricKey = "Apps." + CleanApplicationName(applicationName);
        }

        public string TimingKey(string metricName, MetricContext metricContext)
        {
            return baseMetricKey + ".Timers." + metricName;
        }

        public string CounterKey(string metricName, MetricContext metricContext)
        {
            return baseMetricKey + ".Counters." + metricName;
        }

        public string GaugeKey(string metricName, MetricContext metricContext)
        {
            // Gauges get a trailing .value: for application App, GaugeKey with Load gives
            // Apps.App.Gauges.Load.value.
            return baseMetricKey + ".Gauges." + metricName + ".value";
        }

        private static string CleanApplicationName(string applicationName)
        {
            var itemName = applicationName.Replace(".", "-");
            // Empty or whitespace-only names become Unknown; a null name throws on the Replace
            // call above.
            if (string.IsNullOrWhiteSpace(itemName))
                return "Unknown";

            // Only when both brackets are present is the name cut just before the first [ of the
            // given name.
            if (applicationName.Contains("[") && applicationName.Contains("]"))
            {
                itemName = applicationName.Substring(0, applicationName.IndexOf("[", StringComparison.Ordinal));
            }

            return itemName;
        }
    }
}
