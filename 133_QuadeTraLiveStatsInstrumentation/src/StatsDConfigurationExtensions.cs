/*
 * Adds StatsD timing, counter and gauge publishers to an instrumentation builder; each gets a
 * separate StatsDUdpClient for the same host and port, so each metric kind has its own queue and
 * sender task.
 */
using System;
using QuadeTra.LiveStats.Instrumentation.Publishers;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    public static class StatsDConfigurationExtensions
    {
        public static InstrumentationConfigurationBuilder WithStatsDPublishers(this InstrumentationConfigurationBuilder builder,
            string statsDHostname, int statsDPort, TimeSpan? minimumTimingThreshold = null)
        {
            // Only the timing publisher takes the optional threshold.
            builder.WithTimerPublisher(new StatsDTimingPublisher(new StatsDUdpClient(statsDHostname, statsDPort), minimumTimingThreshold));
            builder.WithCounterPublisher(new StatsDCounterPublisher(new StatsDUdpClient(statsDHostname, statsDPort)));
            builder.WithGaugePublisher(new StatsDGaugePublisher(new StatsDUdpClient(statsDHostname, statsDPort)));
            return builder;
        }
    }
}
