/*
 * Relays in-venue feed listener and client events to TV feed hub clients through SignalR. The
 * constructor subscribes to the listener's start and stop events and to the manager's connect and
 * disconnect events. Connecting also hooks each new client's subscription changes. Every handler
 * sends one specific notification, then a full status snapshot of all clients and the listener.
 * Dispose detaches the listener and manager handlers, so events raised after disposal are no
 * longer relayed.
 */
#nullable disable
namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
    using System;
    using System.Linq;
    using QuadeTra.LiveStats.Configuration.Environments;
    using Basketball.InVenueFeed.Clients;
    using LiveStats.InVenueFeed.Clients;
    using LiveStats.InVenueFeed.Listeners;
    using QuadeTra.LiveStats.Hubs;
    using Microsoft.AspNetCore.SignalR;

    using static Basketball.Hubs.Extensions.InVenueFeedViewModelExtensions;

    public class InVenueFeedHubBroadcaster
        : HubBroadcaster<TvFeedHub, ITvFeedHubClient>, IDisposable
    {
        private readonly EnvironmentConfiguration _configuration;
        private readonly IInVenueFeedListener _listener;
        private readonly IInVenueFeedClientManager _manager;

        /// <summary>
        /// Handlers are attached here, so only events raised after construction are broadcast.
        /// </summary>
        public InVenueFeedHubBroadcaster(IHubContext<TvFeedHub, ITvFeedHubClient> context,
                                         IInVenueFeedListener listener,
                                         IInVenueFeedClientManager manager,
                                         EnvironmentConfiguration configuration)
            : base(context)
        {
            _listener = listener;
            _manager = manager;
            _configuration = configuration;

            listener.Started += ListenerOnStarted;
            listener.Stopped += ListenerOnStopped;

            manager.ClientConnected += ManagerOnClientConnected;
            manager.ClientDisconnected += ManagerOnClientDisconnected;
        }

        public void Dispose()
        {
            _listener.Started -= ListenerOnStarted;
            _listener.Stopped -= ListenerOnStopped;

            _manager.ClientConnected -= ManagerOnClientConnected;
            _manager.ClientDisconnected -= ManagerOnClientDisconnected;
        }

        private void ListenerOnStopped(object sender, InVenueFeedListenerStoppedEventArgs args)
        {
            // A stop whose reason is among the reconnector's restart reasons counts as
            // reconnecting. The same flag goes to the status snapshot, so both messages agree.
            var listenerReconnecting = InVenueFeedListenerReconnector.RestartReasons.Contains(args.Reason);
            InvokeTvFeedListenerStopped(listenerReconnecting);
            InvokeTvFeedStatusChanged(listenerReconnecting);
        }

        private void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
            InvokeTvFeedListenerStarted();
            InvokeTvFeedStatusChanged();
        }

        private void OnClientSubscribed(object sender, EventArgs args)
        {
            // The sender is the client whose subscriptions changed. A client that is not a
            // basketball client throws InvalidCastException here.
            InvokeTvFeedClientSubscribed((IBasketballInVenueFeedClient) sender);
            InvokeTvFeedStatusChanged();
        }

        private void ManagerOnClientDisconnected(object sender, InVenueFeedClientEventArgs args)
        {
            InvokeTvFeedClientDisconnected((IBasketballInVenueFeedClient) args.Client);
            InvokeTvFeedStatusChanged();
        }

        private void ManagerOnClientConnected(object sender, InVenueFeedClientEventArgs args)
        {
            // Hooks the client's subscription changes before announcing it, so any later change is
            // relayed through OnClientSubscribed.
            var client = (IBasketballInVenueFeedClient) args.Client;
            client.SubscribedMessageTypesChanged += OnClientSubscribed;
            InvokeTvFeedClientConnected(client);
            InvokeTvFeedStatusChanged();
        }

        private void InvokeTvFeedListenerStarted()
        {
            CallOnClients(c => c.OnTvFeedListenerStarted(_listener.ToViewModel(_configuration)));
        }

        private void InvokeTvFeedListenerStopped(bool listenerReconnecting)
        {
            CallOnClients(c => c.OnTvFeedListenerStopped(_listener.ToViewModel(_configuration, listenerReconnecting)));
        }

        private void InvokeTvFeedClientConnected(IBasketballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientConnected(client.ToViewModel()));
        }

        private void InvokeTvFeedClientDisconnected(IBasketballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientDisconnected(client.ToViewModel()));
        }

        private void InvokeTvFeedClientSubscribed(IBasketballInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientSubscribed(client.ToViewModel()));
        }

        /// <summary>
        /// Builds the snapshot from the manager's current client list and the listener. The flag
        /// defaults to false, so only the stop handler reports reconnecting. Cast throws if any
        /// managed client is not a basketball client.
        /// </summary>
        private void InvokeTvFeedStatusChanged(bool listenerReconnecting = false)
        {
            CallOnClients(c => c.OnTvFeedStatusChanged(new TvFeedStatusViewModel
                                                       {
                                                           Clients = _manager.Clients.Cast<IBasketballInVenueFeedClient>()
                                                               .Select(item => item.ToViewModel())
                                                               .ToArray(),
                                                           Listener = _listener.ToViewModel(_configuration, listenerReconnecting)
                                                       }));
        }
    }
}
