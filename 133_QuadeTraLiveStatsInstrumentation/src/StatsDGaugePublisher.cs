/*
 * Publishes gauge readings by formatting each value into a StatsD command through StatsDUtils and
 * passing it to an injected UDP client, whose disposal this publisher also owns.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    internal sealed class StatsDGaugePublisher : IGaugePublisher
    {
        private readonly IStatsDUdpClient statsDUdpClient;

        public StatsDGaugePublisher(IStatsDUdpClient statsDUdpClient)
        {
            this.statsDUdpClient = statsDUdpClient;
        }

        /// <summary>
        /// With StatsDUdpClient this returns once the command is queued, before the packet is sent.
        /// </summary>
        public void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null)
        {
            var command = StatsDUtils.GetGaugeCommand(gaugeKey, value);
            statsDUdpClient.SendToStatsD(command);
        }

        public void Dispose()
        {
            statsDUdpClient.Dispose();
        }
    }
}
