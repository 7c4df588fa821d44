using System;
using Autofac;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    /// <summary>
    /// Makes the ASP.NET Core hubs from the container that holds their services (the SignalR 2 hubs' bridges from the web host's); the web host disposes each after its call.
    /// </summary>
    internal sealed class ContainerHubActivator<THub> : IHubActivator<THub> where THub : Hub
    {
        private readonly ILifetimeScope _container;
        private readonly IServiceProvider _services;

        public ContainerHubActivator(HubContainer container, IServiceProvider services)
        {
            _container = container.Scope;
            _services = services;
        }

        public THub Create() => _container.IsRegistered<THub>() ? _container.Resolve<THub>() : ActivatorUtilities.CreateInstance<THub>(_services);

        public void Release(THub hub) => hub.Dispose();
    }

    /// <summary>The container the hubs come from, as the web host holds it.</summary>
    internal sealed record HubContainer(ILifetimeScope Scope);
}
