/*
 * Sets up the basketball desktop app's SignalR server and creates its long-lived components by
 * overriding StartupBase hooks. Hub options and routes are configured first, then services,
 * read-model aggregators and hub broadcasters are pulled from the shared Autofac Container.
 * Feature flags on Environment.Configuration decide which hubs get routes, which services are
 * created and which broadcasters start. The same flag guards matching pieces in several methods,
 * so changing one check usually means changing the others too.
 */
using System;
using System.Threading.Tasks;

using Autofac;

using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.CloudBackup;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Services;
using QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.Hubs.StatisticianNetwork;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.InVenueFeed;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.ProcessManagers.Coordinators;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.ReportingStorage;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;

namespace QuadeTra.LiveStats.Basketball.DesktopApp
{
    public sealed class Startup : StartupBase
    {
        /// <summary>
        /// Hands the container builder, environment and metadata straight to StartupBase; the
        /// Container, Environment and Logger used below are inherited from it.
        /// </summary>
        public Startup(ContainerBuilder containerBuilder, LiveStatsEnvironmentBase configuration, IApplicationMetadata applicationMetadata)
            : base(containerBuilder, configuration, applicationMetadata)
        { }

        protected override void AddHubsOptions(ISignalRServerBuilder signalRServerBuilder)
        {
            // Setting MaximumReceiveMessageSize to null removes SignalR's cap on incoming client
            // message size for the reporting hub.
            signalRServerBuilder.AddHubOptions<ReportingHub>(options => { options.MaximumReceiveMessageSize = null; });

            // These four hubs also get an unlimited receive size. InstantMessaging, Scoreboard and
            // the feature-gated hubs keep the framework's default limit.
            signalRServerBuilder.AddHubOptions<MatchHub>(options => options.MaximumReceiveMessageSize = null);
            signalRServerBuilder.AddHubOptions<GameSetupHub>(options => options.MaximumReceiveMessageSize = null);
            signalRServerBuilder.AddHubOptions<ExistingGamesHub>(options => options.MaximumReceiveMessageSize = null);
            signalRServerBuilder.AddHubOptions<ApplicationSupportHub>(options => options.MaximumReceiveMessageSize = null);
        }

        protected override void ConfigureSignalR(HubOptions options)
        {
            // Hub method parameters are no longer filled from the DI container by type. A
            // parameter is bound from the client's arguments unless it is marked with
            // FromServices.
            options.DisableImplicitFromServicesParameters = true;
        }

        protected override void MapHubs(IEndpointRouteBuilder endpointRouteBuilder)
        {
            endpointRouteBuilder.MapHub<ApplicationSupportHub>("/hubs/ApplicationSupportHub");
            endpointRouteBuilder.MapHub<ExistingGamesHub>("/hubs/ExistingGamesHub");
            endpointRouteBuilder.MapHub<GameSetupHub>("/hubs/GameSetupHub");
            endpointRouteBuilder.MapHub<InstantMessagingHub>("/hubs/InstantMessagingHub");
            endpointRouteBuilder.MapHub<ScoreboardHub>("/hubs/ScoreboardHub");

            // A value of 0 for both buffer sizes removes the transport and application buffer
            // thresholds, so large match payloads are not held back by backpressure.
            endpointRouteBuilder.MapHub<MatchHub>("/hubs/MatchHub", o =>
            {
                o.TransportMaxBufferSize = 0;
                o.ApplicationMaxBufferSize = 0;
            });

            // A hub behind a flag gets no route at all when its flag is off, so clients that try
            // to connect to that path fail.
            if (Environment.Configuration.IsScoreboardInterfaceEnabled)
            {
                endpointRouteBuilder.MapHub<ScoreboardInterfaceHub>("/hubs/ScoreboardInterfaceHub");
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                endpointRouteBuilder.MapHub<CloudBackupHub>("/hubs/CloudBackupHub");
            }

            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                endpointRouteBuilder.MapHub<TvFeedHub>("/hubs/TvFeedHub");
            }

            if (Environment.Configuration.IsStatisticianNetworkEnabled)
            {
                endpointRouteBuilder.MapHub<StatisticianNetworkHub>("/hubs/StatisticianNetworkHub");
            }

            if (Environment.Configuration.IsPostGameEditsEnabled)
            {
                endpointRouteBuilder.MapHub<PostGameEditsHub>("/hubs/PostGameEditsHub");
            }

            // ReportingHub gets the same unbounded buffers as MatchHub, to go with the unlimited
            // receive size set in AddHubsOptions.
            endpointRouteBuilder.MapHub<ReportingHub>("/hubs/ReportingHub", o =>
            {
                o.TransportMaxBufferSize = 0;
                o.ApplicationMaxBufferSize = 0;
            });
        }

        /// <summary>
        /// Every Resolve here discards its result; each call exists to construct a component. Clean
        /// and ClearSavedLicenses are the only two calls that also invoke a method.
        /// </summary>
        protected override void StartServices()
        {
            // Old archived games are cleaned before any read-model aggregator or coordinator is
            // created.
            Container.Resolve<ArchivedGamesCleaner>().Clean();

            Container.Resolve<IPublishStateHandler>();
            Container.Resolve<IReportsStorageService>();
            Container.Resolve<MatchNotificationService>();

            // These aggregators and the finalization coordinator are created whatever the feature
            // flags say.
            Container.Resolve<ExistingGamesReadModelAggregator>();
            Container.Resolve<MatchReadModelAggregator>();
            Container.Resolve<GameSetupReadModelAggregator>();
            Container.Resolve<GameFinalizationCoordinator>();


            if (Environment.Configuration.IsScoreboardInterfaceEnabled)
            {
                // ClockAggregator is created under the same flag that maps ScoreboardInterfaceHub
                // and starts its broadcaster.
                Container.Resolve<ClockAggregator>();
            }

            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                // Saved licenses are cleared before the activator and the in-venue aggregator are
                // constructed, so both are created after the clear.
                Container.Resolve<AccessLevelSyncService>().ClearSavedLicenses();
                Container.Resolve<AutoInVenueFeedActivator>();
                Container.Resolve<InVenueFeedReadModelAggregator>();
            }

            // The data-warehouse live-stream flag gates only services; MapHubs maps no hub for it.
            if (Environment.Configuration.IsDataWareHouseLiveStreamEnabled)
            {
                Container.Resolve<MatchWarehouseReadModelAggregator>();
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
                // The publish manager and status service are created alongside
                // RemoteMessageAggregator when publishing is enabled.
                Container.Resolve<IRemoteDataPublishServiceManager>();
                Container.Resolve<IRemoteDataPublisherStatusService>();

                //We need to resolve the RemoteMessageAggregator here otherwise nothing sends messages
                Container.Resolve<RemoteMessageAggregator>();
            }

            if (Environment.Configuration.IsHeartbeatEnabled)
            {
                // The heartbeat service and its status service are created only when the heartbeat
                // flag is set.
                Container.Resolve<IHeartbeatService>();
                Container.Resolve<IRemoteDataHeartbeatStatusService>();
            }
        }

        /// <summary>
        /// Five broadcasters start unconditionally. The in-venue feed and scoreboard interface
        /// broadcasters use the same flags that map TvFeedHub and ScoreboardInterfaceHub.
        /// </summary>
        protected override void StartSignalRBroadcasters()
        {
            Container.Resolve<GameSetupHubBroadcaster>();
            Container.Resolve<ReportingHubBroadcaster>();
            Container.Resolve<MatchHubBroadcaster>();
            Container.Resolve<ScoreboardHubBroadcaster>();
            Container.Resolve<InstantMessagingHubBroadcaster>();

            if (Environment.Configuration.IsInVenueFeedEnabled)
            {
                Container.Resolve<InVenueFeedHubBroadcaster>();
            }

            if (Environment.Configuration.IsScoreboardInterfaceEnabled)
            {
                Container.Resolve<ScoreboardInterfaceHubBroadcaster>();
            }
        }

        protected override void InitializeCultures()
        {
            // Reads UiLanguage from the global configuration manager in the container and applies
            // it as the resources culture.
            ResourcesLanguageHelper.SetResourcesCulture(Container.Resolve<IGlobalConfigurationManager>().Configuration.UiLanguage);
        }

        private async Task RunInVenueFeedLicenseUpdate()
        {
            // Task.Run moves the license check onto the thread pool. Because the inner catch logs
            // every exception, the returned task completes normally even when the check fails, and
            // callers awaiting it see no error.
            await Task.Run(async () =>
            {
                try
                {
                    await Container.Resolve<AccessLevelSyncService>().CheckAndUpdateLicensesAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Exception when handling In venue feed licence update.");
                }
            });
        }
    }
}
