/*
 * Process-wide Meter and ActivitySource named from Constants, plus a millisecond publish-duration
 * histogram registered on that same meter.
 */
using System.Diagnostics;
using System.Diagnostics.Metrics;

namespace QuadeTra.Ably.ConnectionPool
{
    internal static class Static
    {
        public static Meter Meter = new Meter(Constants.MeterName);
        public static ActivitySource ActivitySource = new ActivitySource(Constants.ActivitySourceName);

        public class Histograms
        {
            public static readonly Histogram<long> PublishDuration = Meter.CreateHistogram<long>(Constants.AblyPublishDuration, "ms", "measures the duration of publishing to ably");
        }
    }
}
