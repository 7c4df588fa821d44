/*
 * Wires the clients for the data warehouse's pre-match test service and live stream. The pre-match
 * test client, health check client and port changer are registered in every case. When the
 * environment configuration disables the live stream, only a no-op controller is added. The method
 * then returns before the socket connection, client factory, read-model aggregator and status
 * service are registered. Hosts, port and timeout come from the environment configuration held by
 * the module. The feature configuration is handed to LiveStreamConfiguration.Load during
 * registration.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Basketball.DataWarehouse;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.DataWarehouse.NoOps;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.DataWarehouse.Settings;
using QuadeTra.LiveStats.DesktopBase.Extensions;
using QuadeTra.LiveStats.Hubs.LiveStream.Services;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class DataWarehouseRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;
        private readonly FeatureConfiguration _featureConfiguration;

        public DataWarehouseRegistrationModule(EnvironmentConfiguration configuration, FeatureConfiguration featureConfiguration)
        {
            _configuration = configuration;
            _featureConfiguration = featureConfiguration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Registered without SingleInstance, so by Autofac's default each resolution gets a
            // new client.
            builder.Register(CreatePreMatchTestClient)
                .As<IPreMatchTestClient>();

            builder.Register(CreateLiveStreamHealthCheckClient)
                .As<ILiveStreamHealthCheckClient>();

            // Registered before the enabled check, so the port changer exists even when the live
            // stream is off.
            builder.Register(CreateLiveStreamPortChanger)
                .As<LiveStreamPortChanger>()
                .SingleInstance();

            // This early return also skips the base.Load call at the end of the method.
            if (!_configuration.IsDataWareHouseLiveStreamEnabled)
            {
                builder.RegisterType<NoOpLiveStreamController>().AsImplementedInterfaces().SingleInstance();
                return;
            }

            builder.Register(CreateLiveStreamConnection)
                .AsImplementedInterfaces()
                .SingleInstance();

            // The TypedParameter feeds StatsEngineAuthenticationTimeout to the constructor
            // parameter of type TimeSpan.
            builder.RegisterType<LiveStreamClientFactory>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), _configuration.StatsEngineAuthenticationTimeout))
                .AsImplementedInterfaces()
                .SingleInstance();

            // Gets the same authentication timeout as the client factory, through its TimeSpan
            // parameter.
            builder.RegisterType<MatchWarehouseReadModelAggregator>()
                .WithParameter(new TypedParameter(typeof(TimeSpan), _configuration.StatsEngineAuthenticationTimeout))
                .AsAggregator();

            // Runs during registration, not at resolution, and only on the enabled path.
            LiveStreamConfiguration.Load(_featureConfiguration);

            builder.RegisterType<LiveStreamStatusService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }

        private SocketConnection CreateLiveStreamConnection(IComponentContext context)
        {
            // Host and port come straight from configuration; the TimeProvider comes from the
            // container.
            return new SocketConnection(_configuration.DataWareHouseLiveStreamServiceHost, _configuration.DataWareHouseLiveStreamPort, context.Resolve<TimeProvider>());
        }

        private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            // UriBuilder also accepts a bare host. For example, a host given without a scheme
            // becomes an http URI for that host.
            var uriBuilder = new UriBuilder(_configuration.DataWareHousePreMatchServiceHost);
            var preMatchTestSettings = new PreMatchTestSettings
                {
                    BaseUri = uriBuilder.Uri,
                    SportIdentifier = "basketball",
                    Timeout = 30.Seconds()
                };
            // Options.Create wraps the settings as IOptions for the client. The 30-second timeout
            // and "basketball" identifier are fixed here, not read from configuration.
            var preMatchAPIOptions = Options.Create(preMatchTestSettings);
            return new PreMatchTestClient(preMatchAPIOptions);
        }

        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
           // Reuses the live stream service host as the health check base URI; the configured live
           // stream port is not applied here.
           var uriBuilder = new UriBuilder(_configuration.DataWareHouseLiveStreamServiceHost);
           return new LiveStreamHealthCheckClient(uriBuilder.Uri);
        }

        /// <summary>
        /// The port candidates are a fixed array of 80 and 5522. The
        /// AutomaticDataWareHousePortChangeEnabled flag from configuration is passed in alongside
        /// them.
        /// </summary>
        private LiveStreamPortChanger CreateLiveStreamPortChanger(IComponentContext context)
            => new(
                context.Resolve<IPreMatchTestsRunner>(),
                context.Resolve<ILiveStreamController>(),
                context.Resolve<ILiveStatsEnvironment>(),
                context.Resolve<LocalStorage.Providers.ISetupDataProvider>(),
                _configuration.AutomaticDataWareHousePortChangeEnabled,
                new[] { 80, 5522 });
    }
}
