/*
 * Autofac module that registers the data-warehouse live-stream pieces. These are one shared socket
 * connection built from the configured host and port, one shared client factory, and a read-model
 * aggregator. The factory and the aggregator both receive the configured authentication timeout.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class DataWarehouseRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;

        public DataWarehouseRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateLiveStreamConnection)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<LiveStreamClientFactory>()
                   .WithParameter(new TypedParameter(typeof(TimeSpan), configuration.StatsEngineAuthenticationTimeout))
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<MatchWarehouseReadModelAggregator>()
                   .WithParameter(new TypedParameter(typeof(TimeSpan), configuration.StatsEngineAuthenticationTimeout))
                   .AsAggregator();

            // Runs as a side effect while the module loads, before the container is built, so this
            // configuration is applied even if nothing registered above is ever resolved.
            LiveStreamConfiguration.Load(configuration.FeatureConfiguration);

            base.Load(builder);
        }

        private SocketConnection CreateLiveStreamConnection(IComponentContext context)
        {
            // Because of SingleInstance, the container calls this once, at first resolution rather
            // than at registration.
            return new SocketConnection(configuration.DataWareHouseLiveStreamServiceHost, configuration.DataWareHouseLiveStreamPort, TimeProvider.System);
        }
    }
}
