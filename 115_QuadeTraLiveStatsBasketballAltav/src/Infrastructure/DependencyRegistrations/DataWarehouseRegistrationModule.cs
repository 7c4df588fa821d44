/*
 * Registers the data warehouse clients and the live stream connection with Autofac, building each
 * one from values in the injected EnvironmentConfiguration. Load calls one Register method per
 * component. Each of those hands Autofac either a type or one of the Create factory methods at the
 * bottom of the class. The socket connection and the client factory are shared singletons. The
 * three REST clients are registered without a lifetime, so Autofac's default applies and each
 * resolve gets a new instance. This means a change to the configured hosts or timeouts only
 * reaches a REST client when it is next resolved.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using PreMatchTestClient = QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.PreMatchTestClient;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class DataWarehouseRegistrationModule : Module
    {
        /// <summary>
        /// Read by every factory method when the container resolves a component, not when the
        /// module is built.
        /// </summary>
        private readonly EnvironmentConfiguration configuration;

        public DataWarehouseRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            RegisterLiveStreamConnection(builder);
            RegisterMatchWarehouseReadModelAggregator(builder);
            RegisterPreMatchRunnerClient(builder);
            RegisterLiveStreamHealthCheckClient(builder);
            RegisterPreMatchDataClient(builder);

            base.Load(builder);
        }

        private void RegisterLiveStreamConnection(ContainerBuilder builder)
        {
            // Registered as a single instance, so every consumer of its interfaces shares one
            // socket to the live stream host and port.
            builder.Register(CreateLiveStreamConnection).AsImplementedInterfaces().SingleInstance();
            // The TypedParameter feeds the authentication timeout to whichever constructor
            // parameter has type TimeSpan, so the constructor must not take a second TimeSpan.
            builder.RegisterType<LiveStreamClientFactory>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), configuration.StatsEngineAuthenticationTimeout))
                .AsImplementedInterfaces().SingleInstance();
        }

        private void RegisterMatchWarehouseReadModelAggregator(ContainerBuilder builder)
        {
            // Gets the same authentication timeout through the same by-type matching as the client
            // factory.
            builder.RegisterType<MatchWarehouseReadModelAggregator>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), configuration.StatsEngineAuthenticationTimeout))
                .AsAggregator();
        }

        private void RegisterPreMatchRunnerClient(ContainerBuilder builder)
        {
            builder.Register(CreatePreMatchTestClient).As<IPreMatchTestClient>();
        }

        private void RegisterLiveStreamHealthCheckClient(ContainerBuilder builder)
        {
            builder.Register(CreateLiveStreamHealthCheckClient).As<ILiveStreamHealthCheckClient>();
        }

        private void RegisterPreMatchDataClient(ContainerBuilder builder)
        {
            builder.Register(CreatePreMatchDataClient).As<IPreMatchDataClient>();
        }

        private SocketConnection CreateLiveStreamConnection(IComponentContext context)
        {
            // Uses the system clock as its time source, so time is not faked outside tests.
            return new SocketConnection(
                configuration.DataWareHouseLiveStreamServiceHost,
                configuration.DataWareHouseLiveStreamPort,
                TimeProvider.System);
        }

        private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            // UriBuilder turns the configured host string into a Uri, adding the default http
            // scheme when the string has none, so a bare host name such as "dw.local" is accepted.
            return new PreMatchTestClient(
                new UriBuilder(configuration.DataWareHousePreMatchServiceHost).Uri,
                configuration.PreMatchTestRunnerTimeout);
        }

        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
            return new LiveStreamHealthCheckClient(
                new UriBuilder(configuration.DataWareHouseLiveStreamServiceHost).Uri);
        }

        private PreMatchDataClient CreatePreMatchDataClient(IComponentContext context)
        {
            return new PreMatchDataClient(
                new UriBuilder(configuration.DataWareHouseRestServiceHost).Uri,
                configuration.PreMatchDataClientTimeout);
        }
    }
}
