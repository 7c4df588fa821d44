/*
 * Sends each timing immediately as one StatsD timer command on the client, and disposes the client
 * when it is disposed itself.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;
using System;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Publishers
{
    internal sealed class DirectStatsDTimingPublisher : ITimingPublisher, IDisposable
    {
        private readonly IStatsDClient statsDClient;

        public TimeSpan MinimumDurationThreshold { get; }

        public DirectStatsDTimingPublisher(IStatsDClient statsDClient, TimeSpan? minimumDurationThreshold = null)
        {
            this.statsDClient = statsDClient;
            // A null threshold becomes zero.
            this.MinimumDurationThreshold = minimumDurationThreshold ?? TimeSpan.Zero;
        }

        public void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null)
        {
            // The duration goes out in milliseconds with fractions kept: 1.5 seconds becomes
            // key:1500|ms.
            var command = StatsDUtils.GetTimerCommand(timingKey, duration);

            this.statsDClient.SendToStatsD(command);
        }

        public void Dispose()
        {
            this.statsDClient.Dispose();
        }
    }
}
