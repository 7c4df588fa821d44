/*
 * Registers the SignalR hubs and hub broadcasters found in the assembly that contains
 * GameSetupHub, then lets the SignalRRegistrationModule base add its own registrations.
 */
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Configuration.Environments;
using Microsoft.AspNetCore.SignalR;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class SignalRHubsRegistrationModule : SignalRRegistrationModule
    {
        public SignalRHubsRegistrationModule(EnvironmentConfiguration configuration) : base(configuration)
        {

        }

        /// <summary>
        /// Hubs and broadcasters are all single instances. Broadcasters are also externally owned,
        /// so disposing the container does not dispose them.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // register all hubs
            builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly)
                .Where(t => typeof(Hub).IsAssignableFrom(t))
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            // register hub broadcasters
            builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly)
                .AsClosedTypesOf(typeof(HubBroadcaster<,>))
                .Where(t =>
                {
                    // InVenueFeedHubBroadcaster is left out when the environment disables the
                    // in-venue feed, so nothing can resolve it in that case; every other closed
                    // HubBroadcaster type passes the filter.
                    if (t == typeof(InVenueFeedHubBroadcaster) && !Configuration.IsInVenueFeedEnabled)
                    {
                        return false;
                    }

                    return true;
                })
                .AsSelf()
                .AsImplementedInterfaces()
                .ExternallyOwned()
                .SingleInstance();
            
            base.Load(builder);
        }
    }
}
