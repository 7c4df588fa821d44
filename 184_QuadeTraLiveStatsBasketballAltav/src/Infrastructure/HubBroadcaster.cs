using System;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure
{
    /// <summary>
    /// Non-generic base that gives derived broadcasters access to the shared GameManager.
    /// </summary>
    public class HubBroadcaster
    {
        protected HubBroadcaster(GameManager gameManager)
        {
            GameManager = gameManager;
        }

        protected GameManager GameManager { get; }
    }

    public class HubBroadcaster<THub, THubClient> : HubBroadcaster
        where THub : Hub where THubClient : class
    {
        /// <summary>
        /// Resolved on every access rather than cached, so each broadcast uses the current hub
        /// context.
        /// </summary>
        private IHubContext<THubClient> Context => GlobalHost.ConnectionManager.GetHubContext<THub, THubClient>();

        private IHubConnectionContext<THubClient> Clients => Context.Clients;

        protected HubBroadcaster(GameManager gameManager) : base(gameManager)
        {
        }

        protected void CallOnClients(string fixtureId, Action<THubClient> action)
        {
            // The connection ids are looked up inside the provider, so a disposal raised while
            // reading them is also swallowed.
            DoCallOnClients(() => Clients.Clients(GameManager.GetConnectionIdsRegisteredToFixture(fixtureId)), action);
        }

        protected void CallOnClients(Action<THubClient> action)
        {
            DoCallOnClients(() => Clients.All, action);
        }

        /// <summary>
        /// Only ObjectDisposedException is swallowed. Any other exception from the provider or the
        /// action propagates to the caller.
        /// </summary>
        private static void DoCallOnClients(Func<THubClient> clientsProvider, Action<THubClient> action)
        {
            try
            {
                var clients = clientsProvider();
                action(clients);
            }
            catch (ObjectDisposedException)
            {
                // The Hub might be disposed by the time we get connection IDs or to try actually going to the client.
                // We can't fix that, just stop ourselves from throwing an exception.
            }
        }
    }
}
