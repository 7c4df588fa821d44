/*
 * Collects an InfluxDB destination and default tags through chained calls, then stores factory
 * delegates for gauge, timing, counter and measurements publishers. The delegates capture the
 * builder itself, so database, address, credentials and tags are read when a factory is invoked,
 * not when WithDirectPublishers runs. A later WithDestination or WithTags call still changes what
 * the publishers receive. Each factory call builds a new InfluxClient, so every publisher owns its
 * own client. The internal factories are read by the WithInfluxDB extension.
 */
namespace QuadeTra.LiveStats.Instrumentation.InfluxDB
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuadeTra.LiveStats.Instrumentation.InfluxDB.Publishers;
    using QuadeTra.LiveStats.Instrumentation.Publishers;
    using Vibrant.InfluxDB.Client;

    /// <summary>
    /// Builds the configuration of the InfluxDB publishers
    /// </summary>
    public sealed class InfluxDBConfigurationBuilder
    {
        private Func<InfluxClient> InfluxClientFactory { get; }
        
        internal Func<IGaugePublisher> GaugePublisherFactory { get; private set; }

        internal Func<ITimingPublisher> TimingPublisherFactory { get; private set; }

        internal Func<ICounterPublisher> CounterPublisherFactory { get; private set; }
        
        internal Func<IMeasurementsPublisher> MeasurementsPublisherFactory { get; private set; }

        private string withDatabase = string.Empty;

        private Uri withServerAddress;

        private string withUsername;

        private string withPassword;
        
        private Dictionary<string, string> withTags;

        private InfluxDBConfigurationBuilder()
        {
            // The lambda reads the fields each time it runs, so it sees whatever WithDestination
            // stored most recently.
            this.InfluxClientFactory = () => new InfluxClient(this.withServerAddress, this.withUsername, this.withPassword);
        }

        public static InfluxDBConfigurationBuilder New()
        {
            return new InfluxDBConfigurationBuilder();
        }

        public InfluxDBConfigurationBuilder WithTags(params KeyValuePair<string, string>[] tags)
        {
            // Each call replaces any earlier tags, and ToDictionary throws ArgumentException on a
            // duplicate key. If this is never called, publishers receive null, which the publisher
            // base turns into an empty tag set.
            this.withTags = tags.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            return this;
        }

        public InfluxDBConfigurationBuilder WithDestination(string serverAddress, string database, string username = null, string password = null)
        {
            this.withDatabase = database;
            // The Uri constructor throws on a null or malformed address, so a bad address fails
            // here rather than at publish time.
            this.withServerAddress = new Uri(serverAddress);
            this.withUsername = username;
            this.withPassword = password;

            return this;
        }

        public InfluxDBConfigurationBuilder WithDirectPublishers(TimeSpan? minimumTimingThreshold = null)
        {
            if (this.InfluxClientFactory == null)
            {
                throw new InvalidOperationException("CollectorFactory is not initialized");
            }

            // The factories can be set only once per builder, and a second call throws.
            if (this.CounterPublisherFactory != null || this.GaugePublisherFactory != null || this.TimingPublisherFactory != null)
            {
                throw new InvalidOperationException("Publisher builders have already been specified");
            }

            this.GaugePublisherFactory = () => new InfluxDBGaugePublisher(this.withDatabase, this.InfluxClientFactory(), this.withTags);
            // The optional threshold is captured here and handed to each timing publisher this
            // factory creates.
            this.TimingPublisherFactory = () => new InfluxDBTimingPublisher(this.withDatabase, this.InfluxClientFactory(), this.withTags, minimumTimingThreshold);
            this.CounterPublisherFactory = () => new InfluxDBCounterPublisher(this.withDatabase, this.InfluxClientFactory(), this.withTags);
            this.MeasurementsPublisherFactory = () =>
                new InfluxDBMeasurementsPublisher(this.withDatabase, this.InfluxClientFactory(), this.withTags);

            return this;
        }
    }
}
