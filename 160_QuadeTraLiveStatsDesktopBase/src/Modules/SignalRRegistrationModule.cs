/*
 * Registers every Hub subclass in the assembly containing AutoUpdaterHub, created per resolution.
 * It also registers every closed HubBroadcaster<,> type there as a singleton, skipping feature
 * broadcasters whose configuration flags are off.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.AutoUpdater;
using QuadeTra.LiveStats.Hubs.DataPlatform;
using QuadeTra.LiveStats.Hubs.LiveStream;
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher;
using QuadeTra.LiveStats.Hubs.Authentication;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public class SignalRRegistrationModule(EnvironmentConfiguration configuration) : Module
{
    /// <summary>
    /// Exposed to derived modules; the feature flags are read from it while the scan filters run.
    /// </summary>
    protected readonly EnvironmentConfiguration Configuration = configuration;

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterAssemblyTypes(typeof(AutoUpdaterHub).Assembly)
            .Where(t => typeof(Hub).IsAssignableFrom(t))
            .AsSelf()
            .AsImplementedInterfaces();

        // Each Where clause passes every type except the one it names, which passes only when its
        // flag holds. For example, with IsRemoteDataStoreEnabled false, RemoteStoreHubBroadcaster
        // is left out, while the publisher broadcaster stays if either publisher or heartbeat is
        // enabled.
        builder.RegisterAssemblyTypes(typeof(AutoUpdaterHub).Assembly)
            .AsClosedTypesOf(typeof(HubBroadcaster<,>))
            .Where(t => t != typeof(LiveStreamHubBroadcaster) || Configuration.IsDataWareHouseLiveStreamEnabled)
            .Where(t => t != typeof(RemoteStoreHubBroadcaster) || Configuration.IsRemoteDataStoreEnabled)
            .Where(t => t != typeof(RemoteDataPublisherHubBroadcaster) || Configuration.IsPublisherEnabled || Configuration.IsHeartbeatEnabled)
            .Where(t => t != typeof(DataPlatformHubBroadcaster) || Configuration.IsDataPlatformEnabled())
            .Where(t => t != typeof(AuthenticationHubBroadcaster) || Configuration.IsUserAuthenticationEnabled)
            .AsSelf()
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }
}
