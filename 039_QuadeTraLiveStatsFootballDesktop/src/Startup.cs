/*
 * Sets up the ASP.NET Core SignalR side of the football desktop app and forces creation of its
 * long-lived objects once the Autofac container exists. StartupBase calls these overrides. Hub
 * options and endpoint mapping define the hubs clients connect to. StartServices and
 * StartSignalRBroadcasters resolve aggregators, services and broadcasters so that their
 * constructors run, and InitializeCultures applies the configured UI and report languages.
 * Configuration flags (in-venue feed, statistician network, remote data store, data warehouse live
 * stream, publisher, heartbeat) gate hub routes, services and broadcasters, so a feature that is
 * off gets none of the objects gated on its flag.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Hubs.LiveStream;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Football.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed;
using QuadeTra.LiveStats.Football.Hubs.Instrumentation;
using QuadeTra.LiveStats.Football.Hubs.ReStreaming;
using QuadeTra.LiveStats.Football.Hubs.Reporting;
using QuadeTra.LiveStats.Football.Hubs.StatisticianNetwork;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.Hubs.ExistingGames;
using QuadeTra.LiveStats.Football.InVenueFeed;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;

namespace QuadeTra.LiveStats.Football.DesktopApp
{
    public sealed class Startup : StartupBase
    {
        public Startup(ContainerBuilder containerBuilder, LiveStatsEnvironmentBase configuration, IApplicationMetadata applicationMetadata)
            : base(containerBuilder, configuration, applicationMetadata)
        {
        }

        /// <summary>
        /// Setting MaximumReceiveMessageSize to null removes the per-message receive limit for
        /// these three hubs only; every other hub keeps SignalR's default limit.
        /// </summary>
        protected override void AddHubsOptions(ISignalRServerBuilder signalRServerBuilder)
        {
            signalRServerBuilder
                .AddHubOptions<ReportingHub>(options =>
                {
                    options.MaximumReceiveMessageSize = null;
                })
                .AddHubOptions<GameHub>(options =>
                {
                    options.MaximumReceiveMessageSize = null;
                })
                .AddHubOptions<ApplicationSupportHub>(options =>
                {
                    options.MaximumReceiveMessageSize = null;
                });
        }

        protected override void ConfigureSignalR(HubOptions options)
        {
            // With implicit services binding disabled, a hub method parameter is never filled from
            // the container just because its type is registered, and it is bound from the client's
            // message unless it is explicitly marked as a service parameter.
            options.DisableImplicitFromServicesParameters = true;
        }

        /// <summary>
        /// Every hub is served under /hubs/ with its class name, and clients must connect to these
        /// exact paths.
        /// </summary>
        protected override void MapHubs(IEndpointRouteBuilder endpointRouteBuilder)
        {
            endpointRouteBuilder.MapHub<ApplicationSupportHub>("/hubs/ApplicationSupportHub");
            endpointRouteBuilder.MapHub<ExistingGamesHub>("/hubs/ExistingGamesHub");
            endpointRouteBuilder.MapHub<GameHub>("/hubs/GameHub", o =>
            {
                // A buffer size of 0 removes the transport and application buffer limits for
                // GameHub connections, and ReportingHub below is configured the same way.
                o.TransportMaxBufferSize = 0;
                o.ApplicationMaxBufferSize = 0;
            });
            endpointRouteBuilder.MapHub<InstrumentationHub>("/hubs/InstrumentationHub");

            // In-venue feed and remote data store hubs are routed only when their features are on,
            // matching the conditional resolves in StartServices and StartSignalRBroadcasters.
            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                endpointRouteBuilder.MapHub<InVenueFeedHub>("/hubs/InVenueFeedHub");
            }

            if (Environment.Configuration.IsStatisticianNetworkEnabled)
            {
                endpointRouteBuilder.MapHub<StatisticianNetworkHub>("/hubs/StatisticianNetworkHub");
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                endpointRouteBuilder.MapHub<ReStreamingHub>("/hubs/ReStreamingHub");
            }

            endpointRouteBuilder.MapHub<ReportingHub>("/hubs/ReportingHub", o =>
            {
                o.TransportMaxBufferSize = 0;
                o.ApplicationMaxBufferSize = 0;
            });
        }

        protected override void StartServices()
        {
            // Trigger the start up of aggregators and services
            // NOTE: If a service should have been required by some other component - we wouldn't need to explicitly force creation.
            Container.Resolve<IPublishStateHandler>();

            var reportsManager = Container.Resolve<ReportsManager>();
            // Template preloading runs on a thread-pool task that is not awaited, so startup
            // continues while templates load and any exception it throws is not observed here.
            Task.Run(() => reportsManager.PreLoadTemplates());

            // The aggregators for existing games and the current game are resolved for every
            // configuration, unlike the feature-gated objects that follow.
            Container.Resolve<ExistingGamesAggregator>();
            Container.Resolve<GameAggregator>();

            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                Container.Resolve<AutoInVenueFeedActivator>();
                Container.Resolve<InVenueFeedAggregator>();
            }

            // Live stream objects are created only when the data warehouse live stream is enabled,
            // and StartSignalRBroadcasters gates LiveStreamHubBroadcaster on the same flag.
            if (Environment.Configuration.IsDataWareHouseLiveStreamEnabled)
            {
                Container.Resolve<LiveStreamAggregator>();
                Container.Resolve<ILiveStreamController>();
                Container.Resolve<ILiveStreamStatusService>();
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                Container.Resolve<IRemoteDataStoreSendingServicesManager>();
                Container.Resolve<IRemoteStoreStatusService>();
            }

            if (Environment.Configuration.IsPublisherEnabled)
            {
                Container.Resolve<IRemoteDataPublishServiceManager>();
                Container.Resolve<IRemoteDataPublisherStatusService>();
            }

            // Heartbeat is the only feature here with a service but no hub route and no
            // broadcaster.
            if (Environment.Configuration.IsHeartbeatEnabled)
            {
                Container.Resolve<IHeartbeatService>();
            }
        }

        /// <summary>
        /// The resolved instances are discarded, so only their construction matters. The four core
        /// broadcasters are always created, and the rest follow the same feature flags as
        /// StartServices.
        /// </summary>
        protected override void StartSignalRBroadcasters()
        {
            Container.Resolve<ApplicationSupportHubBroadcaster>();
            Container.Resolve<ReportingHubBroadcaster>();
            Container.Resolve<GameHubBroadcaster>();
            Container.Resolve<ExistingGamesHubBroadcaster>();

            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                Container.Resolve<InVenueFeedBroadcaster>();
            }

            if (Environment.Configuration.IsDataWareHouseLiveStreamEnabled)
            {
                Container.Resolve<LiveStreamHubBroadcaster>();
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                Container.Resolve<RemoteStoreHubBroadcaster>();
                Container.Resolve<ReStreamingHubBroadcaster>();
            }

            if (Environment.Configuration.IsPublisherEnabled)
            {
                Container.Resolve<RemoteDataPublisherHubBroadcaster>();
            }
        }

        /// <summary>
        /// UI text and reports can use different cultures, so the two language settings from the
        /// global configuration are applied separately.
        /// </summary>
        protected override void InitializeCultures()
        {
            var globalConfigurationManager = Container.Resolve<IGlobalConfigurationManager>();
            var cultureManager = Container.Resolve<IResourceCultureManager>();

            cultureManager.SetResourceCulture(globalConfigurationManager.Configuration.UiLanguage);
            cultureManager.SetReportsResourceCulture(globalConfigurationManager.Configuration.ReportsLanguage);
        }
    }
}
