using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;

namespace WinDesktop.Tests;

internal static class RegisteredHubs
{
    /// <summary>
    /// The 035 hubs (ASP.NET Core and SignalR 2) that the container's registrations offer as themselves, but the
    /// scoreboard interface's hub, whose scoreboard state service only the FIBA desktop (059) registers.
    /// </summary>
    public static Type[] Of(IContainer container) => container.ComponentRegistry.Registrations
        .SelectMany(registration => registration.Services).OfType<TypedService>().Select(service => service.ServiceType)
        .Where(type => type.Assembly == typeof(GameSetupHub).Assembly && type != typeof(ScoreboardInterfaceHub)
            && (typeof(Microsoft.AspNetCore.SignalR.Hub).IsAssignableFrom(type) || typeof(Microsoft.AspNet.SignalR.Hubs.IHub).IsAssignableFrom(type)))
        .Distinct().ToArray();
}
