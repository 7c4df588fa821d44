/*
 * Load registers one socket connection, the client factory and the aggregator, and reads live
 * stream settings from the feature configuration. Those settings are read while the container is
 * being built, not when a service is resolved.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The live stream to the data warehouse: one socket connection, the client factory and the match
    /// warehouse aggregator (the live stream controller), both with the stats engine authentication timeout.
    /// </summary>
    public class DataWarehouseRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public DataWarehouseRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // As a singleton, a single connection to the configured host and port is shared by
            // every client the factory creates; it uses the system clock.
            builder.Register(c => new SocketConnection(_configuration.DataWareHouseLiveStreamServiceHost, _configuration.DataWareHouseLiveStreamPort, TimeProvider.System))
                .AsImplementedInterfaces()
                .SingleInstance();

            // The TypedParameter fills any TimeSpan constructor parameter with the stats engine
            // authentication timeout.
            builder.RegisterType<LiveStreamClientFactory>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), _configuration.StatsEngineAuthenticationTimeout))
                .AsImplementedInterfaces()
                .SingleInstance();

            // The timeout and the system time provider are passed the same way, by type.
            builder.RegisterType<MatchWarehouseReadModelAggregator>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), _configuration.StatsEngineAuthenticationTimeout))
                .WithParameter(new TypedParameter(typeof(TimeProvider), TimeProvider.System))
                .AsAggregator();

            // Runs during registration, so it takes effect when the module loads, before any of
            // the services above are resolved.
            LiveStreamConfiguration.Load(_configuration.FeatureConfiguration);

            base.Load(builder);
        }
    }
}
