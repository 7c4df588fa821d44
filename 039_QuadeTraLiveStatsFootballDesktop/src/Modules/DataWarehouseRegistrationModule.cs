/*
 * Registers with Autofac the clients and services that reach the data warehouse live stream,
 * pre-match and REST hosts, along with the webcast and re-streaming helpers. Hosts and ports come
 * from the EnvironmentConfiguration captured in the constructor. The factory methods read that
 * configuration only when the container resolves each service, not during Load. The socket
 * connection, client factory, status service, re-streaming service and URL constructor are shared
 * singletons. The three delegate-built clients and the webcast formatter have no lifetime set, so
 * Autofac's default creates one per resolve.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Football.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Football.Hubs.ReStreaming;
using QuadeTra.LiveStats.Hubs.LiveStream.Services;
using QuadeTra.LiveStats.Infrastructure;

using QuadeTra.LiveStats.Utils.Extensions;
using System;
using PreMatchTestClient = QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.PreMatchTestClient;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public sealed class DataWarehouseRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public DataWarehouseRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The registration is delegate-based so the host and port can come from configuration.
            // As a singleton, every consumer shares one connection, created on first resolve.
            builder.Register(CreateLiveStreamConnection).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LiveStreamClientFactory>().AsImplementedInterfaces().SingleInstance();
            // AsSelfAndInterfacesPerScope is a project extension, so the lifetime it applies is
            // set there rather than in this file.
            builder.RegisterType<LiveStreamAggregator>().AsSelfAndInterfacesPerScope();
            // No lifetime is given, so each resolve builds a fresh client with its own base URI.
            builder.Register(CreatePreMatchTestClient).As<IPreMatchTestClient>();
            builder.Register(CreateLiveStreamHealthCheckClient).As<ILiveStreamHealthCheckClient>();
            builder.Register(CreatePreMatchDataClient).As<IPreMatchDataClient>();

            builder.RegisterType<WebcastUrlConstructor>().SingleInstance();
            builder.RegisterType<LiveStreamStatusService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ReStreamingService>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<Hubs.Games.LiveStatsWebcastUrlFormatter>().AsSelf();

            base.Load(builder);
        }

        private SocketConnection CreateLiveStreamConnection(IComponentContext context)
        {
            return new SocketConnection(_configuration.DataWareHouseLiveStreamServiceHost,
                _configuration.DataWareHouseLiveStreamPort, context.Resolve<TimeProvider>());
        }

        private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
        {
            var uriBuilder = new UriBuilder(_configuration.DataWareHousePreMatchServiceHost);
            // The timeout argument is 30.Seconds() here, compared with 100.Seconds() for the
            // pre-match data client below.
            return new PreMatchTestClient(uriBuilder.Uri, 30.Seconds());
        }

        private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
        {
            var uriBuilder = new UriBuilder(_configuration.DataWareHouseLiveStreamServiceHost);

            // The primary and backup live-stream ports are passed in that order. They use the same
            // host as the socket connection.
            return new LiveStreamHealthCheckClient(uriBuilder.Uri, new[] { _configuration.DataWareHouseLiveStreamPort, _configuration.DataWareHouseLiveStreamBackupPort });
        }

        private PreMatchDataClient CreatePreMatchDataClient(IComponentContext context)
        {
            var uriBuilder = new UriBuilder(_configuration.DataWareHouseRestServiceHost);

            return new PreMatchDataClient(uriBuilder.Uri, 100.Seconds());
        }
    }
}
