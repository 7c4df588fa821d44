/*
 * Wires the stats engine's data warehouse clients into an Autofac container, building each from
 * host and port values in the EnvironmentConfiguration passed to the constructor. The live stream
 * socket, the client factory and the aggregator are shared singletons. The pre-match and health
 * check clients are built by private factory methods, which read the configuration only when
 * Autofac calls them at resolve time.
 */
using Autofac;
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.StatsEngine;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Utils.Extensions;
using PreMatchTestClient = QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.PreMatchTestClient;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class StatsEngineRegistrationModule : Module
    {
        /// <summary>
        /// Kept so the factory methods, which run at resolve time rather than during Load, can read
        /// the endpoint settings.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;

        public StatsEngineRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Everything that depends on its interfaces shares one socket connection. It takes the
            // raw host string, unlike the other clients, which turn the host into a Uri first.
            builder
                .Register<SocketConnection>(CreateLiveStreamConnection)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<LiveStreamClientFactory>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // AsSelf plus AsImplementedInterfaces with SingleInstance means the concrete type and
            // each of its interfaces resolve to the same aggregator object.
            builder
                .RegisterType<LiveStreamAggregator>()
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            // No lifetime is set here or on the next two registrations, so Autofac's default
            // applies and each resolve calls the factory again for a new client.
            builder
                .Register<PreMatchDataClient>(CreatePreMatchDataClient)
                .As<IPreMatchDataClient>();

            builder
                .Register<PreMatchTestClient>(CreatePreMatchTestClient)
                .As<IPreMatchTestClient>();

            builder
                .Register<LiveStreamHealthCheckClient>(CreateLiveStreamHealthCheckClient)
                .As<ILiveStreamHealthCheckClient>();

            base.Load(builder);
        }

        private SocketConnection CreateLiveStreamConnection(IComponentContext context)
        {
            return new SocketConnection(
                _configuration.DataWareHouseLiveStreamServiceHost, 
                _configuration.DataWareHouseLiveStreamPort,
                TimeProvider.System);
        }
        
        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
            // The configured live stream port is passed as a one-element port list.
            return new LiveStreamHealthCheckClient(
                new UriBuilder(_configuration.DataWareHouseLiveStreamServiceHost).Uri, 
                new[] { _configuration.DataWareHouseLiveStreamPort });
        }

        private PreMatchDataClient CreatePreMatchDataClient(IComponentContext context)
        {
            return new PreMatchDataClient(
                new UriBuilder(_configuration.DataWareHouseRestServiceHost).Uri, 100.Seconds());
        }

        private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            return new PreMatchTestClient(
                new UriBuilder(_configuration.DataWareHousePreMatchServiceHost).Uri, 30.Seconds());
        }
    }
}
