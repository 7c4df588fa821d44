/*
 * Sends each gauge value at once as one StatsD gauge command on the client, with no aggregation,
 * and disposes the client along with itself.
 */
using System;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Publishers
{
    internal sealed class DirectStatsDGaugePublisher : IGaugePublisher, IDisposable
    {
        private readonly IStatsDClient statsDClient;

        public DirectStatsDGaugePublisher(IStatsDClient statsDClient)
        {
            this.statsDClient = statsDClient;
        }

        public void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null)
        {
            // Example: a gauge cpu at 0.5 yields cpu:0.5|g.
            var fullMetricCommand = StatsDUtils.GetGaugeCommand(gaugeKey, value);
            this.statsDClient.SendToStatsD(fullMetricCommand);
        }

        public void Dispose()
        {
            this.statsDClient.Dispose();
        }
    }
}
