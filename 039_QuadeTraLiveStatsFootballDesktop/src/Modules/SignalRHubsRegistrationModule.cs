/*
 * Registers the SignalR hubs and hub broadcasters found in the assembly that contains
 * ApplicationSupportHub, then adds the base SignalR module's registrations. ApplicationSupportHub
 * is registered separately as externally owned, so the container never disposes it, while the
 * other hubs are disposed with their lifetime scope. Broadcasters are singletons. The in-venue
 * feed broadcaster is included only when that feed is enabled, which matches the feed module
 * registering nothing when it is off.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Football.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public sealed class SignalRHubsRegistrationModule : SignalRRegistrationModule
    {
        public SignalRHubsRegistrationModule(EnvironmentConfiguration environmentConfiguration) : base(environmentConfiguration)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterAssemblyTypes(typeof(ApplicationSupportHub).Assembly)
                    .Where(t => t != typeof(ApplicationSupportHub) && typeof(Hub).IsAssignableFrom(t))
                    .AsSelf().AsImplementedInterfaces();

            builder
                .RegisterAssemblyTypes(typeof(ApplicationSupportHub).Assembly)
                .Where(t => t == typeof(ApplicationSupportHub) && typeof(Hub).IsAssignableFrom(t))
                .ExternallyOwned()
                .AsSelf().AsImplementedInterfaces();

            builder
                .RegisterAssemblyTypes(typeof(ApplicationSupportHub).Assembly)
                .AsClosedTypesOf(typeof(HubBroadcaster<,>))
                .Where(t => t != typeof(InVenueFeedBroadcaster) || Configuration.IsInVenueFeedEnabled)
                .AsSelf().AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }
    }
}
