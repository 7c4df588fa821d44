/*
 * Configures the SignalR host and starts services once the container is built. It lifts the
 * message size limits on three hubs and maps the hubs to fixed routes, adding the reporting hub
 * only when reports are enabled. It then resolves services and broadcasters and discards them, so
 * they are constructed at startup rather than on first use. The remote data store, publisher and
 * heartbeat services are resolved only when their configuration flags are on. Finally it sets the
 * UI and reports cultures from the global configuration.
 */
using System.Collections.Generic;
using System.Globalization;
using Autofac;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuadeTra.eScoresheet.Volleyball.Hubs.GameActions;
using QuadeTra.eScoresheet.Volleyball.Hubs.Games;
using QuadeTra.eScoresheet.Volleyball.Hubs.Reporting;
using QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;
using Microsoft.AspNetCore.SignalR.Protocol;
using QuadeTra.eScoresheet.Volleyball.Prematch.Mappers;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp;

public sealed class Startup : StartupBase
{
    public Startup(ContainerBuilder containerBuilder, LiveStatsEnvironmentBase configuration, IApplicationMetadata applicationMetadata) : base(containerBuilder, configuration, applicationMetadata)
    {
    }

    protected override void AddHubsOptions(ISignalRServerBuilder signalRServerBuilder)
    {
        signalRServerBuilder.AddHubOptions<ApplicationSupportHub>(options =>
        {
            // In SignalR a null size means there is no limit on incoming messages for this hub;
            // the same applies to GameHub and ReportingHub below.
            options.MaximumReceiveMessageSize = null;
        });

        signalRServerBuilder.AddHubOptions<GameHub>(options =>
        {
            options.MaximumReceiveMessageSize = null;
        });

        signalRServerBuilder.AddHubOptions<ReportingHub>(options =>
        {
            options.MaximumReceiveMessageSize = null;
        });
    }

    protected override void ConfigureSignalR(HubOptions options)
    {
        // With this set, hub method parameters are no longer filled from dependency injection
        // implicitly, so a service parameter needs [FromServices].
        options.DisableImplicitFromServicesParameters = true;
    }

    protected override void MapHubs(IEndpointRouteBuilder endpointRouteBuilder)
    {
        endpointRouteBuilder.MapHub<GameActionHub>("/hubs/GameActionHub");
        endpointRouteBuilder.MapHub<ApplicationSupportHub>("/hubs/ApplicationSupportHub");
        endpointRouteBuilder.MapHub<ExistingGamesHub>("/hubs/ExistingGamesHub");
        endpointRouteBuilder.MapHub<GameHub>("/hubs/GameHub", o =>
        {
            // In these connection options, zero disables the transport and application buffer
            // limits for GameHub connections.
            o.TransportMaxBufferSize = 0;
            o.ApplicationMaxBufferSize = 0;
        });

        // The ReportingHub route exists only under this flag, and StartSignalRBroadcasters gates
        // ReportingHubBroadcaster on the same flag, so the hub and its broadcaster appear
        // together.
        if (Environment.Configuration.IsReportsEnabled)
        {
            endpointRouteBuilder.MapHub<ReportingHub>("/hubs/ReportingHub", o =>
            {
                o.TransportMaxBufferSize = 0;
                o.ApplicationMaxBufferSize = 0;
            });
        }
    }

    protected override void StartServices()
    {
        // The shared action aggregator is resolved before any event handler registers its events.
        Container.Resolve<SharedActionAggregator>();
        // Resolves every registered IEventHandler and calls RegisterEvents on each one.
        Container.Resolve<IEnumerable<IEventHandler>>().ForEach(x => x.RegisterEvents());

        Container.Resolve<ScoreboardService>();
        Container.Resolve<CourtStateService>();
        Container.Resolve<IReportsStorageService>();

        // Resolving the collection constructs every registered process manager; the result is
        // discarded.
        Container.Resolve<IEnumerable<IProcessManager>>();

        Container.Resolve<IPublishStateHandler>();

        // The sending services manager and the status service are created only when the remote
        // data store is enabled, and the publisher and heartbeat blocks below follow the same
        // pattern.
        if (Environment.Configuration.IsRemoteDataStoreEnabled)
        {
            Container.Resolve<IRemoteDataStoreSendingServicesManager>();
            Container.Resolve<IRemoteStoreStatusService>();
        }
        if (Environment.Configuration.IsPublisherEnabled)
        {
            Container.Resolve<RemoteMessageAggregator>();
            Container.Resolve<IRemoteDataPublishServiceManager>();
            Container.Resolve<IRemoteDataPublisherStatusService>();
        }

        if (Environment.Configuration.IsHeartbeatEnabled)
        {
            Container.Resolve<IHeartbeatService>();
            Container.Resolve<IRemoteDataHeartbeatStatusService>();
        }
    }

    protected override void StartSignalRBroadcasters()
    {
        Container.Resolve<GameHubBroadcaster>();
        Container.Resolve<GameActionHubBroadcaster>();
        Container.Resolve<ApplicationSupportHubBroadcaster>();
        if (Environment.Configuration.IsReportsEnabled)
        {
            Container.Resolve<ReportingHubBroadcaster>();
        }
    }

    protected override void InitializeCultures()
    {
        var globalConfiguration = Container.Resolve<IGlobalConfigurationManager>().Configuration;
        var resourceCultureManager = Container.Resolve<IResourceCultureManager>();
        
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo(globalConfiguration.UiLanguage.ToDotNetCultureName());

        resourceCultureManager.SetResourceCulture(globalConfiguration.UiLanguage);
        // Report resources use ReportsLanguage, which can differ from the UI language.
        resourceCultureManager.SetReportsResourceCulture(globalConfiguration.ReportsLanguage);
    }
}
