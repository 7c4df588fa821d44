/*
 * Turns each counter call straight into one StatsD counter command on the client, with no
 * aggregation; disposing the publisher disposes its client.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;
using System;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Publishers
{
    internal sealed class DirectStatsDCounterPublisher : ICounterPublisher, IDisposable
    {
        private readonly IStatsDClient statsDClient;

        public DirectStatsDCounterPublisher(IStatsDClient statsDClient)
        {
            this.statsDClient = statsDClient;
        }

        public void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null)
        {
            string fullMetricCommand = StatsDUtils.GetCounterCommand(counterKey, value);
            this.statsDClient.SendToStatsD(fullMetricCommand);
        }

        /// <summary>
        /// The value is sent as given: the default -1 gives key:-1|c, while 5 would send key:5|c.
        /// </summary>
        public void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null)
        {
            string fullMetricCommand = StatsDUtils.GetCounterCommand(counterKey, value);
            this.statsDClient.SendToStatsD(fullMetricCommand);
        }

        public void Dispose()
        {
            this.statsDClient.Dispose();
        }
    }
}
