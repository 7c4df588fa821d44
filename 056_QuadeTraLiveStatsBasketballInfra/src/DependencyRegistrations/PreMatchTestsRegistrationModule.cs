/*
 * Registers the clients used for pre-match checks: the test runner client, the live stream health
 * check, the pre-match data client, and a singleton that changes the live stream port. Service
 * addresses and timeouts come from the environment configuration. The UseNewStatsEngineAddresses
 * flag switches the health check and data clients between two sets of hosts. Except for the port
 * changer, each registration has no lifetime set, so each resolution builds a new client.
 */
using QuadeTra.LiveStats.DataWarehouse.Settings;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.PreMatchTests;
using PreMatchTestClient = QuadeTra.LiveStats.DataWarehouse.RestClients.PreMatchTestClient;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class PreMatchTestsRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment _environment;
        private readonly EnvironmentConfiguration _configuration;

        /// <summary>
        /// The configuration is taken from the environment, so the module needs only the
        /// environment itself. The environment is also passed on to the port changer.
        /// </summary>
        public PreMatchTestsRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
            _configuration = environment.Configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // With no lifetime given, Autofac uses instance per dependency, so every resolution
            // creates a new client.
            builder.Register(CreatePreMatchTestClient).As<IPreMatchTestClient>();

            builder.Register(CreateLiveStreamHealthCheckClient).As<ILiveStreamHealthCheckClient>();

            builder.Register(CreatePreMatchDataClient).As<IPreMatchDataClient>();

            builder.Register(CreateLiveStreamPortChanger).As<LiveStreamPortChanger>().SingleInstance();

            base.Load(builder);
        }

        private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            // UriBuilder turns the configured host string into a Uri. A value without a scheme is
            // given the default one that UriBuilder supplies.
            var preMatchTestServiceAddress = new UriBuilder(_configuration.DataWareHousePreMatchServiceHost).Uri;
            var preMatchTestRunnerTimeout = _configuration.PreMatchTestRunnerTimeout;

            // The settings are wrapped with Options.Create because the client takes an IOptions.
            // The sport identifier is fixed to basketball here.
            var preMatchTestClient = new PreMatchTestClient(Microsoft.Extensions.Options.Options.Create(new PreMatchTestSettings { BaseUri = preMatchTestServiceAddress, SportIdentifier = "basketball", Timeout = preMatchTestRunnerTimeout }));
            return preMatchTestClient;
        }

        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
            // The flag chooses between the stats engine host and the data warehouse host.
            // CreatePreMatchDataClient uses the same flag, so both clients switch together.
            var liveStreamServiceAddress = new UriBuilder(_configuration.FeatureConfiguration.UseNewStatsEngineAddresses
                    ? _configuration.StatsEngineLiveStreamServiceHost
                    : _configuration.DataWareHouseLiveStreamServiceHost)
                .Uri;

            var healthCheckClient = new LiveStreamHealthCheckClient(liveStreamServiceAddress);
            return healthCheckClient;
        }

        private PreMatchDataClient CreatePreMatchDataClient(IComponentContext context)
        {
            var dataWareHouseRestServiceUri = new UriBuilder(_configuration.FeatureConfiguration.UseNewStatsEngineAddresses 
                    ? _configuration.StatsEngineRestServiceHost 
                    : _configuration.DataWareHouseRestServiceHost)
                .Uri;
            var dataWareHousePreMatchTimeout = _configuration.PreMatchDataClientTimeout;
            
            var preMatchDataClient = new PreMatchDataClient(dataWareHouseRestServiceUri, dataWareHousePreMatchTimeout);
            return preMatchDataClient;
        }

        private LiveStreamPortChanger CreateLiveStreamPortChanger(IComponentContext context)
        {
            // The port changer is limited to these two ports.
            var supportedPorts = new[] { 80, 5522 };

            var preMatchTestRunner = context.Resolve<IPreMatchTestsRunner>();
            var liveStreamController = context.Resolve<ILiveStreamController>();
            
            // The runner, the live stream controller and the setup data provider are resolved from
            // the container. The automatic-change flag is read once, when this singleton is built.
            var changer = new LiveStreamPortChanger(preMatchTestRunner, liveStreamController, _environment, context.Resolve<ISetupDataProvider>(), _configuration.FeatureConfiguration.AutomaticPortChangeEnabled, supportedPorts);
            return changer;
        }
    }
}
