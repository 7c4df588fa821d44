/*
 * Turns counter changes into StatsD command strings via StatsDUtils and hands them to an injected
 * UDP client, which with StatsDUdpClient queues and sends them in the background; disposing the
 * publisher disposes that client.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    internal sealed class StatsDCounterPublisher : ICounterPublisher
    {
        private readonly IStatsDUdpClient statsDUdpClient;

        public StatsDCounterPublisher(IStatsDUdpClient statsDUdpClient)
        {
            this.statsDUdpClient = statsDUdpClient;
        }

        public void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null)
        {
            var command = StatsDUtils.GetCounterCommand(counterKey, value);
            statsDUdpClient.SendToStatsD(command);
        }

        /// <summary>
        /// Same path as increment: the sign comes only from the caller's value, so a positive value
        /// passed here is sent unchanged.
        /// </summary>
        public void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null)
        {
            var command = StatsDUtils.GetCounterCommand(counterKey, value);
            statsDUdpClient.SendToStatsD(command);
        }

        public void Dispose()
        {
            statsDUdpClient.Dispose();
        }
    }
}
