/*
 * Registers StatsD counter, gauge and timer publishers on an instrumentation builder, calling each
 * factory of a configured StatsDConfigurationBuilder once.
 */
using System;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    public static class InstrumentationConfigurationExtensions
    {
        public static InstrumentationConfigurationBuilder WithStatsDPublishers(
            this InstrumentationConfigurationBuilder instrumentationBuilder,
            StatsDConfigurationBuilder statsDBuilder)
        {
            // All three publisher factories must be set, by WithAggregatingPublishers or
            // WithDirectPublishers. A null builder fails with the same exception.
            if (statsDBuilder == null || statsDBuilder.GaugePublisherFactory == null || statsDBuilder.CounterPublisherFactory == null || statsDBuilder.TimingPublisherFactory == null)
            {
                throw new InvalidOperationException("No publisher builders have been specified");
            }

            instrumentationBuilder.WithCounterPublisher(statsDBuilder.CounterPublisherFactory());
            instrumentationBuilder.WithGaugePublisher(statsDBuilder.GaugePublisherFactory());
            instrumentationBuilder.WithTimerPublisher(statsDBuilder.TimingPublisherFactory());

            return instrumentationBuilder;
        }
    }
}
