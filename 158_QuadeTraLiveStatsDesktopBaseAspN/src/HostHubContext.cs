using System;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    /// <summary>
    /// The hub context of an ASP.NET Core hub, for the container's broadcasters: each call goes to the web host's own
    /// context, which exists once WebApp.Start has built the host.
    /// </summary>
    internal sealed class HostHubContext<THub, T> : IHubContext<THub, T> where THub : Hub<T> where T : class
    {
        private readonly Func<IServiceProvider> _hostServices;

        public HostHubContext(Func<IServiceProvider> hostServices)
        {
            _hostServices = hostServices;
        }

        private IHubContext<THub, T> Context => _hostServices().GetRequiredService<IHubContext<THub, T>>();

        public IHubClients<T> Clients => Context.Clients;

        public IGroupManager Groups => Context.Groups;
    }
}
