using System;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;
using QuadeTra.LiveStats.Instrumentation.StatsD.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Transports;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    /// <summary>
    /// Fluent builder whose calls must go in order: transport, then client, then optionally
    /// singleton, then publishers. Each step may be set only once.
    /// </summary>
    public sealed class StatsDConfigurationBuilder
    {
        /// <summary>
        /// Factories are stored rather than instances so each publisher can get its own client and
        /// transport unless a singleton is requested.
        /// </summary>
        internal Func<IStatsDTransport> TransportFactory { get; private set; }
        internal Func<IStatsDClient> ClientFactory { get; private set; }
        internal Func<ICounterPublisher> CounterPublisherFactory { get; private set; }
        internal Func<IGaugePublisher> GaugePublisherFactory { get; private set; }
        internal Func<ITimingPublisher> TimingPublisherFactory { get; private set; }

        private StatsDConfigurationBuilder()
        {

        }

        /// <summary>
        /// Create a new instance of the <see cref="StatsDConfigurationBuilder"/> class.
        /// </summary>
        /// <returns></returns>
        public static StatsDConfigurationBuilder New()
        {
            return new StatsDConfigurationBuilder();
        }

        /// <summary>
        /// Sets the <see cref="StatsDUdpTransport"/> as the <see cref="IStatsDTransport"/>
        /// </summary>
        /// <param name="hostname">The hostname of the Statsd service</param>
        /// <param name="port">The port this Statsd service is listening on for UDP requests</param>
        /// <returns></returns>
        public StatsDConfigurationBuilder WithUdpTransport(string hostname, int port)
        {
            // A second transport call throws rather than replacing the first.
            if (TransportFactory != null)
            {
                throw new InvalidOperationException($"{nameof(IStatsDTransport)} has already been specified");
            }

            TransportFactory = () => new StatsDUdpTransport(hostname, port);

            return this;
        }

        /// <summary>
        /// Sets the <see cref="QueueingSingleThreadMultilineStatsDClient"/> implementation of <see cref="IStatsDClient"/>
        /// </summary>
        /// <returns></returns>
        public StatsDConfigurationBuilder WithQueueingSingleThreadMultilineClient()
        {
            // The client factory captures TransportFactory, so the transport must be set before
            // the client.
            if (TransportFactory == null)
            {
                throw new InvalidOperationException($"No {nameof(IStatsDTransport)} builder has been specified");
            }
            if (ClientFactory != null)
            {
                throw new InvalidOperationException($"{nameof(IStatsDClient)} builder has already been specified");
            }

            // Each invocation builds a new transport and starts a new sender task; the client is
            // returned already running.
            ClientFactory = () =>
            {
                QueueingSingleThreadMultilineStatsDClient statsDClient = new QueueingSingleThreadMultilineStatsDClient(TransportFactory());

                statsDClient.Start();

                return statsDClient;
            };

            return this;
        }

        /// <summary>
        /// Same as the multiline client, but each metric goes out in its own packet.
        /// </summary>
        public StatsDConfigurationBuilder WithQueueingSingleThreadClient()
        {
            if (TransportFactory == null)
            {
                throw new InvalidOperationException($"No {nameof(IStatsDTransport)} builder has been specified");
            }
            if (ClientFactory != null)
            {
                throw new InvalidOperationException($"{nameof(IStatsDClient)} builder has already been specified");
            }
            // Every call to this factory creates a new transport and a started client.
            ClientFactory = () =>
            {
                QueueingSingleThreadStatsDClient statsDClient = new QueueingSingleThreadStatsDClient(TransportFactory());

                statsDClient.Start();

                return statsDClient;
            };

            return this;
        }

        /// <summary>
        /// Specifies that the underlying <see cref="IStatsDClient"/> should be shared across the 
        /// <see cref="ICounterPublisher"/>, <see cref="IGaugePublisher"/> and <see cref="ITimingPublisher"/> instances 
        /// created by this Builder. 
        /// </summary>
        /// <returns></returns>
        public StatsDConfigurationBuilder WithSingletonClient()
        {
            // Must come after a client and before any publishers, because publishers capture
            // ClientFactory when they run.
            if (ClientFactory == null)
            {
                throw new InvalidOperationException($"No {nameof(IStatsDClient)} builder has been specified");
            }
            if (CounterPublisherFactory != null || GaugePublisherFactory != null || TimingPublisherFactory != null)
            {
                throw new InvalidOperationException($"Publisher builders have already been specified");
            }

            // The client is created and started right here, not lazily, and every later
            // ClientFactory call returns this one instance.
            IStatsDClient client = ClientFactory();

            // All publishers then share the client; disposing any one publisher disposes the
            // shared client for all of them.
            ClientFactory = () => client;

            return this;
        }

        /// <summary>
        /// <para>Specifies that statsd <see cref="ITimingPublisher"/> implementations will be a <see cref="DirectStatsDTimingPublisher"/>.</para>
        /// <para>Specifies that statsd <see cref="ICounterPublisher"/> and <see cref="IGaugePublisher"/> implementations will be a <see cref="AggregatingStatsDCounterPublisher"/> and a <see cref="AggregatingStatsDGaugePublisher"/>.</para>
        /// </summary>
        /// <param name="metricAggregationPeriod">Whats the time span that metrics are aggregated for until they are sent over the transport.</param>
        /// <param name="minimumTimingThreshold">The shortest time to publish. Default is 0.</param>
        /// <returns></returns>
        public StatsDConfigurationBuilder WithAggregatingPublishers(TimeSpan metricAggregationPeriod, TimeSpan? minimumTimingThreshold = null)
        {
            // Publishers can be configured only once, and only after a client.
            if (CounterPublisherFactory != null || GaugePublisherFactory != null || TimingPublisherFactory != null)
            {
                throw new InvalidOperationException($"Publisher builders have already been specified");
            }
            if (ClientFactory == null)
            {
                throw new InvalidOperationException($"No {nameof(IStatsDClient)} builder has been specified");
            }

            // Counters and gauges are aggregated on a background loop started here; timings are
            // always sent directly.
            CounterPublisherFactory = () => 
            {
                AggregatingStatsDCounterPublisher counterPublisher = 
                    new AggregatingStatsDCounterPublisher(ClientFactory(), metricAggregationPeriod);

                counterPublisher.Start();

                return counterPublisher;
            };
            GaugePublisherFactory = () => 
            {
                AggregatingStatsDGaugePublisher gaugePublisher =
                    new AggregatingStatsDGaugePublisher(ClientFactory(), metricAggregationPeriod);

                gaugePublisher.Start();

                return gaugePublisher;
            };
            // A null threshold becomes TimeSpan.Zero inside the timing publisher.
            TimingPublisherFactory = () => new DirectStatsDTimingPublisher(ClientFactory(), minimumTimingThreshold);

            return this;
        }

        /// <summary>
        /// Specifies that the statsd <see cref="ITimingPublisher"/>, <see cref="ICounterPublisher"/>, and <see cref="IGaugePublisher"/>
        /// implementations will be all direct publishers.
        /// </summary>
        /// <returns></returns>
        public StatsDConfigurationBuilder WithDirectPublishers(TimeSpan? minimumTimingThreshold = null)
        {
            if (CounterPublisherFactory != null || GaugePublisherFactory != null || TimingPublisherFactory != null)
            {
                throw new InvalidOperationException($"Publisher builders have already been specified");
            }
            if (ClientFactory == null)
            {
                throw new InvalidOperationException($"No {nameof(IStatsDClient)} builder has been specified");
            }

            // Direct publishers start no background task; each metric is handed to the client at
            // once.
            CounterPublisherFactory = () => new DirectStatsDCounterPublisher(ClientFactory());
            GaugePublisherFactory = () => new DirectStatsDGaugePublisher(ClientFactory());
            TimingPublisherFactory = () => new DirectStatsDTimingPublisher(ClientFactory(), minimumTimingThreshold);

            return this;
        }
    }
}
