/*
 * Lets derived broadcasters push calls to a hub's typed SignalR clients from outside hub methods,
 * aiming at either all connections or only those the GameManager has registered for one fixture.
 */
using System;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    public class HubBroadcaster
    {
        protected GameManager GameManager { get; }

        protected HubBroadcaster(GameManager gameManager)
        {
            this.GameManager = gameManager;
        }
    }

    public class HubBroadcaster<THub, THubClient> : HubBroadcaster
        where THub : Hub
        where THubClient : class
    {
        /// <summary>
        /// Looked up from GlobalHost on every access, not cached.
        /// </summary>
        private IHubContext<THubClient> Context => GlobalHost.ConnectionManager.GetHubContext<THub, THubClient>();

        private IHubConnectionContext<THubClient> Clients => Context.Clients;

        protected HubBroadcaster(GameManager gameManager) : base(gameManager)
        {
        }

        protected void CallOnClients(string fixtureId, Action<THubClient> action)
        {
            DoCallOnClients(() => Clients.Clients(GameManager.GetConnectionIdsRegisteredToFixture(fixtureId)), action);
        }

        protected void CallOnClients(Action<THubClient> action)
        {
            DoCallOnClients(() => Clients.All, action);
        }

        private static void DoCallOnClients(Func<THubClient> clientsProvider, Action<THubClient> action)
        {
            try
            {
                // Fetching the proxy and running the action share the try, so an
                // ObjectDisposedException from either is swallowed and that call is dropped.
                THubClient val = clientsProvider();
                action(val);
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
