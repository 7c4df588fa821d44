/*
 * Relays in-venue feed listener and client events to SignalR hub clients. The constructor attaches
 * handlers to the listener's Started and Stopped events and to the client manager's
 * ClientConnected and ClientDisconnected events, and Dispose detaches those same four. Each
 * handler first sends one specific notification and then a full status snapshot, built from the
 * manager's current client list and the listener's state. When a client connects, the broadcaster
 * also attaches to that client's SubscribedMessageTypesChanged event, so later subscription
 * changes are announced the same way.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed
{
    public class InVenueFeedBroadcaster : HubBroadcaster<InVenueFeedHub, IInVenueFeedHubClient>, IDisposable
    {
        private readonly EnvironmentConfiguration _config;
        private readonly IInVenueFeedListener _inVenueFeedListener;
        private readonly IInVenueFeedClientManager _inVenueFeedClientManager;

        public InVenueFeedBroadcaster(
            IHubContext<InVenueFeedHub, IInVenueFeedHubClient> context,
            EnvironmentConfiguration config,
            IInVenueFeedListener inVenueFeedListener,
            IInVenueFeedClientManager inVenueFeedClientManager)
            : base(context)
        {
            _config = config;
            _inVenueFeedListener = inVenueFeedListener;
            _inVenueFeedClientManager = inVenueFeedClientManager;
            // Attaching here means the listener and manager hold references to this instance
            // through their events, and Dispose removes exactly these handlers.
            _inVenueFeedListener.Started += ListenerOnStarted;
            _inVenueFeedListener.Stopped += ListenerOnStopped;

            _inVenueFeedClientManager.ClientConnected += OnClientConnected;
            _inVenueFeedClientManager.ClientDisconnected += OnClientDisconnected;
        }


        public void Dispose()
        {
            _inVenueFeedListener.Started -= ListenerOnStarted;
            _inVenueFeedListener.Stopped -= ListenerOnStopped;

            _inVenueFeedClientManager.ClientConnected -= OnClientConnected;
            _inVenueFeedClientManager.ClientDisconnected -= OnClientDisconnected;
        }

        private void ListenerOnStopped(object sender, InVenueFeedListenerStoppedEventArgs inVenueFeedListenerStoppedEventArgs)
        {
            // The specific notification goes out before the status snapshot, and every handler
            // below follows the same two-step order.
            NotifyInVenueFeedListenerStopped();
            NotifyInVenueFeedStatusChanged();
        }

        private void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
            NotifyInVenueFeedListenerStarted();
            NotifyInVenueFeedStatusChanged();
        }

        private void OnClientSubscribed(object sender, EventArgs e)
        {
            // Unlike the manager events, the client here comes from sender, so this relies on the
            // raising client passing itself; the cast throws InvalidCastException if it is not an
            // IFootballInVenueFeedClient.
            NotifyInVenueFeedClientSubscribed((IFootballInVenueFeedClient)sender);
            NotifyInVenueFeedStatusChanged();
        }

        private void OnClientDisconnected(
            object sender,
            InVenueFeedClientEventArgs inVenueFeedClientEventArgs)
        {
            NotifyInVenueFeedClientDisconnected((IFootballInVenueFeedClient)inVenueFeedClientEventArgs.Client);
            NotifyInVenueFeedStatusChanged();
        }

        private void OnClientConnected(
            object sender,
            InVenueFeedClientEventArgs inVenueFeedClientEventArgs)
        {
            var client = (IFootballInVenueFeedClient)inVenueFeedClientEventArgs.Client;
            // Hooking the client's own event means later changes to this client's subscribed
            // message types are broadcast through OnClientSubscribed.
            client.SubscribedMessageTypesChanged += OnClientSubscribed;
            NotifyInVenueFeedClientConnected(client);
            NotifyInVenueFeedStatusChanged();
        }

        private void NotifyInVenueFeedListenerStarted()
        {
            // The listener view model is built from the listener and the environment configuration
            // through the ToViewModel extension.
            CallOnClients(c => c.OnInVenueFeedListenerStarted(_inVenueFeedListener.ToViewModel(_config)));
        }

        private void NotifyInVenueFeedListenerStopped()
        {
            CallOnClients(c => c.OnInVenueFeedListenerStopped(_inVenueFeedListener.ToViewModel(_config)));
        }

        private void NotifyInVenueFeedClientConnected(IFootballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnInVenueFeedClientConnected(client.ToViewModel()));
        }

        private void NotifyInVenueFeedClientDisconnected(IFootballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnInVenueFeedClientDisconnected(client.ToViewModel()));
        }

        private void NotifyInVenueFeedClientSubscribed(IFootballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnInVenueFeedClientSubscribed(client.ToViewModel()));
        }

        /// <summary>
        /// listenerReconnecting is passed straight through to the listener's view model, and every
        /// call in this class uses the default false.
        /// </summary>
        private void NotifyInVenueFeedStatusChanged(bool listenerReconnecting = false)
        {
            CallOnClients(hubClient =>
            {
                // The snapshot is built inside the callback, so it reads the manager's Clients at
                // the moment the callback runs; Cast throws if any managed client is not an
                // IFootballInVenueFeedClient.
                var status = new InVenueFeedStatusViewModel
                {
                    Clients = _inVenueFeedClientManager.Clients.Cast<IFootballInVenueFeedClient>()
                                  .Select(c => c.ToViewModel()).ToArray(),
                    Listener = _inVenueFeedListener.ToViewModel(_config, listenerReconnecting)
                };

                return hubClient.OnInVenueFeedStatusChanged(status);
            });
        }
    }
}
