// Replacement of Microsoft.AspNet.SignalR 2's connection manager and hub context (not served by any
// registry): GetHubContext reaches the clients of a SignalR 2 hub on the running host through ASP.NET
// Core's IHubContext of the hub that carries it. IPerformanceCounterManager is only a service name here;
// this host keeps no performance counters.
using System;
using Microsoft.AspNet.SignalR.Hosting;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.AspNet.SignalR.Infrastructure
{
    public interface IConnectionManager
    {
        IHubContext<TClient> GetHubContext<THub, TClient>() where THub : IHub where TClient : class;
    }

    public interface IPerformanceCounterManager
    {
    }

    internal sealed class ConnectionManager : IConnectionManager
    {
        internal IServiceProvider Services { get; set; }

        public IHubContext<TClient> GetHubContext<THub, TClient>() where THub : IHub where TClient : class
        {
            IHubClients clients = null;
            if (Services != null)
            {
                var contextType = typeof(Microsoft.AspNetCore.SignalR.IHubContext<>).MakeGenericType(HubBridges.BridgeFor(typeof(THub)));
                clients = (IHubClients)contextType.GetProperty("Clients").GetValue(Services.GetRequiredService(contextType));
            }

            return new HubContext<TClient>(new HubConnectionContext<TClient>(clients));
        }

        private sealed class HubContext<TClient> : IHubContext<TClient>
        {
            public HubContext(IHubConnectionContext<TClient> clients)
            {
                Clients = clients;
            }

            public IHubConnectionContext<TClient> Clients { get; }
        }
    }
}

namespace Microsoft.AspNet.SignalR
{
    public interface IHubContext<T>
    {
        Hubs.IHubConnectionContext<T> Clients { get; }
    }
}
