/*
 * Registers every SignalR hub and every closed HubBroadcaster type found in the assembly that
 * holds GameHub, then runs the base module's registrations. Hubs keep Autofac's default
 * per-dependency lifetime, while broadcasters are singletons.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Hubs.Games;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;

[ExcludeFromCodeCoverage]
public sealed class SignalRRegistrationModule : LiveStats.DesktopBase.Modules.SignalRRegistrationModule
{
    public SignalRRegistrationModule(EnvironmentConfiguration configuration)
        : base(configuration)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterAssemblyTypes(typeof(GameHub).Assembly)
            .Where(t => typeof(Hub).IsAssignableFrom(t))
            .AsSelf()
            .AsImplementedInterfaces();

        builder.RegisterAssemblyTypes(typeof(GameHub).Assembly)
            .AsClosedTypesOf(typeof(HubBroadcaster<,>))
            .AsSelf()
            .AsImplementedInterfaces()
            .SingleInstance();

        // Base registrations run last, so for any service registered both here and in the base
        // module, the base registration becomes Autofac's default.
        base.Load(builder);
    }
}
