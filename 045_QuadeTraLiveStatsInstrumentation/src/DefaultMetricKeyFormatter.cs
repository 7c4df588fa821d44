using System;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Instrumentation
{
    /// <summary>
    /// Builds keys of the form
    /// "Apps.&lt;application&gt;.&lt;hostname&gt;.&lt;kind&gt;.&lt;metric&gt;"; the metric context
    /// is accepted but never used in the key.
    /// </summary>
    public sealed class DefaultMetricKeyFormatter : IMetricKeyFormatter
    {
        private readonly string baseMetricKey;

        public DefaultMetricKeyFormatter(string hostname, string applicationName)
        {
            // Only the hostname is lowercased, so "WEB01" and "web01" share a key while
            // application names stay case-sensitive.
            var d_hostname = CleanString(hostname).ToLower();
            var d_applicationName = CleanString(applicationName);
            baseMetricKey = "Apps." + d_applicationName + "." + d_hostname;
        }

        public string TimingKey(string metricName, MetricContext metricContext)
        {
            // Example: host "Web.01", app "Shop" gives "Apps.Shop.web-01.Timers.Checkout".
            return baseMetricKey + ".Timers." + metricName;
        }

        public string CounterKey(string metricName, MetricContext metricContext)
        {
            return baseMetricKey + ".Counters." + metricName;
        }

        public string GaugeKey(string metricName, MetricContext metricContext)
        {
            return baseMetricKey + ".Gauges." + metricName + ".value";
        }

        private static string CleanString(string inputAppName)
        {
            // Dots are replaced because they separate key levels; "a.b" would otherwise add a
            // level.
            var cleaned = inputAppName.Replace(".", "-");
            //We have found that we are getting just "-" coming in. This ensures that something is printed
            if (string.IsNullOrWhiteSpace(cleaned))
            {
                return "Unknown";
            }
            //We also have versions coming through after a "[" character, so we must strip these out to create a good common name.
            if (inputAppName.Contains("[") && inputAppName.Contains("]"))
            {
                cleaned = cleaned.Substring(0, cleaned.IndexOf("[", StringComparison.Ordinal));
            }
            return cleaned;
        }
    }
}
