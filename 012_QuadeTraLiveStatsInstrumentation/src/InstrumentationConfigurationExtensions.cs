/*
 * Extends the instrumentation builder so that one call registers all four InfluxDB publishers. The
 * publishers are created from an InfluxDB builder that already has its factories set.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB
{
    using System;
    
    public static class InstrumentationConfigurationExtensions
    {
        public static InstrumentationConfigurationBuilder WithInfluxDB(
            this InstrumentationConfigurationBuilder instrumentationBuilder,
            InfluxDBConfigurationBuilder influxBuilder)
        {
            if (influxBuilder == null)
            {
                throw new ArgumentNullException("influxBuilder");
            }

            // This requires that WithDirectPublishers has run on the InfluxDB builder, because
            // that call is the only place the factories are assigned.
            if (influxBuilder.CounterPublisherFactory == null || influxBuilder.GaugePublisherFactory == null ||
                influxBuilder.TimingPublisherFactory == null)
            {
                throw new InvalidOperationException("No publisher builders have been specified");
            }

            // Each factory is invoked once here, so each registered publisher gets its own
            // InfluxClient, built from the destination the builder holds at this moment.
            instrumentationBuilder.WithCounterPublisher(influxBuilder.CounterPublisherFactory());
            instrumentationBuilder.WithTimerPublisher(influxBuilder.TimingPublisherFactory());
            instrumentationBuilder.WithGaugePublisher(influxBuilder.GaugePublisherFactory());
            instrumentationBuilder.WithMeasurmentsPublisher(influxBuilder.MeasurementsPublisherFactory());

            return instrumentationBuilder;
        }
    }
}
