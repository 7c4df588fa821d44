/*
 * Publishes timings as StatsD commands built by StatsDUtils from the key and duration, sent
 * through an injected UDP client that is disposed together with the publisher.
 */
using System;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    internal sealed class StatsDTimingPublisher : ITimingPublisher
    {
        private readonly IStatsDUdpClient statsDUdpClient;

        /// <summary>
        /// A null constructor argument yields TimeSpan.Zero here.
        /// </summary>
        public TimeSpan MinimumDurationThreshold { get; }

        public StatsDTimingPublisher(IStatsDUdpClient statsDUdpClient, TimeSpan? minimumDurationThreshold = null)
        {
            this.statsDUdpClient = statsDUdpClient;
            MinimumDurationThreshold = minimumDurationThreshold ?? TimeSpan.Zero;
        }

        public void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null)
        {
            var command = StatsDUtils.GetTimerCommand(timingKey, duration);
            statsDUdpClient.SendToStatsD(command);
        }

        public void Dispose()
        {
            statsDUdpClient.Dispose();
        }
    }
}
