/*
 * Builds metric key names under "Apps.<cleaned application name>" with a Timers, Counters or
 * Gauges segment. The metric context argument is accepted but not used in any key.
 */
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    public class MetricKeyFormatter : IMetricKeyFormatter
    {
        private readonly string baseMetricKey;

        public MetricKeyFormatter(string applicationName)
        {
            // The prefix is computed once, so each key call only appends segments.
            baseMetricKey = $"Apps.{CleanApplicationName(applicationName)}";
        }

        public string TimingKey(string metricName, MetricContext metricContext)
        {
            return $"{baseMetricKey }.Timers.{metricName}";
        }

        public string CounterKey(string metricName, MetricContext metricContext)
        {
            return $"{baseMetricKey}.Counters.{metricName}";
        }

        public string GaugeKey(string metricName, MetricContext metricContext)
        {
            // Gauge keys, unlike the others, end with ".value", for example
            // "Apps.MyApp.Gauges.Queue.value".
            return $"{baseMetricKey}.Gauges.{metricName}.value";
        }

        private static string CleanApplicationName(string applicationName)
        {
            // Dots become dashes first, so "My.App" becomes "My-App". An empty or whitespace-only
            // name returns "Unknown".
            var cleanName = applicationName.Replace(".", "-");
            if (string.IsNullOrWhiteSpace(cleanName))
            {
                return "Unknown";
            }

            // The bracket test looks at the original name but cuts the dashed one at the first
            // "[", so "My.App[Beta]" gives "My-App". A name like "A]x[" also passes the test and
            // is cut to "A]x".
            if (applicationName.Contains("[") && applicationName.Contains("]"))
            {
                cleanName = cleanName.Substring(0, cleanName.IndexOf("[", System.StringComparison.Ordinal));
            }
            return cleanName;
        }
    }
}
