/*
 * Registers the clients used by pre-match tests, and a live stream port changer, taking host
 * addresses and timeouts from the environment's configuration. The three REST clients have no
 * lifetime set, so under Autofac's default a new one is built on each resolve. The port changer is
 * a singleton that combines the pre-match tests runner, a live stream controller resolved with the
 * name "DwhStream", and the environment.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class PreMatchTestsRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment environment;
        private readonly EnvironmentConfiguration configuration;

        public PreMatchTestsRegistrationModule(LiveStatsEnvironment environment)
        {
            this.environment = environment;
            // Keeps the configuration reference taken at construction; the factories use it rather
            // than reading environment.Configuration again.
            configuration = environment.Configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder
                .Register(CreatePreMatchTestClient)
                .As<IPreMatchTestClient>();

            builder
                .Register(CreateLiveStreamHealthCheckClient)
                .As<ILiveStreamHealthCheckClient>();

            builder
                .Register(CreatePreMatchDataClient)
                .As<IPreMatchDataClient>();

            builder
                .Register(CreateLiveStreamPortChanger)
                .As<LiveStreamPortChanger>()
                .SingleInstance();

            base.Load(builder);
        }

        private Basketball.DataWarehouse.RestClients.PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            // UriBuilder accepts a host string with or without a scheme, and a bare host gains the
            // http scheme.
            return new PreMatchTestClient(new UriBuilder(configuration.DataWareHousePreMatchServiceHost).Uri, configuration.PreMatchTestRunnerTimeout);
        }

        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
            return new LiveStreamHealthCheckClient(new UriBuilder(configuration.DataWareHouseLiveStreamServiceHost).Uri);
        }

        private PreMatchDataClient CreatePreMatchDataClient(IComponentContext context)
        {
            return new PreMatchDataClient(new UriBuilder(configuration.DataWareHouseRestServiceHost).Uri, configuration.PreMatchDataClientTimeout);
        }

        private LiveStreamPortChanger CreateLiveStreamPortChanger(IComponentContext context)
        {
            // These two port numbers are handed to the port changer as its ignored ports.
            var ignoredPorts = new[] { 80, 5522 };
            
            var tester = context.Resolve<IPreMatchTestsRunner>();
            // Because the changer is a singleton, this resolve happens only once, and the
            // controller obtained here stays bound to it for the container's life.
            var controller = context.ScopedResolve<DataWarehouse.LiveStream.ILiveStreamController>("DwhStream");
            
            return new LiveStreamPortChanger(tester, controller, environment, ignoredPorts);
        }
    }
}
