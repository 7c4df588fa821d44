/*
 * Relays events from the TV feed listener and the client manager to connected TvFeedHub clients.
 * The constructor subscribes to the listener's Started and Stopped events and to the manager's
 * ClientSubscribed, ClientConnected and ClientDisconnected events. Dispose removes the same
 * handlers; until it runs, the broadcaster keeps receiving these events. Each event sends a
 * specific notification first and then a full status snapshot of the listener and its clients, so
 * every change produces two client callbacks in that order.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;
using System;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners;
using ITvFeedClient = QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.ITvFeedClient;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    public class TvFeedHubBroadcaster : HubBroadcaster<TvFeedHub, ITvFeedHubClient>, IDisposable
    {
        /// <summary>
        /// Read from the environment once, at construction, and reused for every listener view
        /// model.
        /// </summary>
        private readonly EnvironmentConfiguration configuration;
        private readonly ITvFeedListener listener;
        private readonly ITvFeedClientManager manager;

        public TvFeedHubBroadcaster(GameManager gameManager,
            ITvFeedListener listener,
            ITvFeedClientManager manager,
            LiveStatsEnvironment environment)
            : base(gameManager)
        {
            this.listener = listener;
            this.manager = manager;
            this.configuration = environment.Configuration;

            listener.Started += ListenerOnStarted;
            listener.Stopped += ListenerOnStopped;
            
            manager.ClientSubscribed += ManagerOnClientSubscribed;
            manager.ClientConnected += ManagerOnClientConnected;
            manager.ClientDisconnected += ManagerOnClientDisconnected;
        }

        /// <summary>
        /// Removes exactly the handlers that the constructor added.
        /// </summary>
        public void Dispose()
        {
            listener.Started -= ListenerOnStarted;
            listener.Stopped -= ListenerOnStopped;
            
            manager.ClientSubscribed -= ManagerOnClientSubscribed;
            manager.ClientConnected -= ManagerOnClientConnected;
            manager.ClientDisconnected -= ManagerOnClientDisconnected;
        }

        void ListenerOnStopped(object sender, TvFeedListenerStoppedEventArgs tvFeedListenerStoppedEventArgs)
        {
            // The stop counts as reconnecting when its reason is one of the reconnector's restart
            // reasons. In that case both the stop notification and the status snapshot report
            // reconnecting as true.
            var listenerReconnecting = TvFeedListenerReconnector.RestartReasons.Contains(tvFeedListenerStoppedEventArgs.Reason);

            InvokeTvFeedListenerStopped(listenerReconnecting);
            InvokeTvFeedStatusChanged(listenerReconnecting);
        }

        /// <summary>
        /// A start always reports reconnecting as false.
        /// </summary>
        void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
            InvokeTvFeedListenerStarted();
            InvokeTvFeedStatusChanged();
        }

        void ManagerOnClientSubscribed(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            // The cast assumes the manager only raises events for Altavel TV feed clients.
            InvokeTvFeedClientSubscribed((ITvFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        void ManagerOnClientDisconnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            InvokeTvFeedClientDisconnected((ITvFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        void ManagerOnClientConnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            // Uses the same cast as subscriptions. A client object of any other type would throw
            // InvalidCastException here.
            InvokeTvFeedClientConnected((ITvFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        /// <summary>
        /// Each Invoke method builds its view model inside the lambda. The listener or client state
        /// is read when the lambda runs, not when it is created.
        /// </summary>
        void InvokeTvFeedListenerStarted()
        {
            CallOnClients(c =>
            {
                c.OnTvFeedListenerStarted(listener.ToViewModel(this.configuration, false));
            });
        }

        void InvokeTvFeedListenerStopped(bool listenerReconnecting)
        {
            CallOnClients(c =>
            {
                c.OnTvFeedListenerStopped(listener.ToViewModel(this.configuration, listenerReconnecting));
            });
        }

        void InvokeTvFeedClientConnected(ITvFeedClient client)
        {
            CallOnClients(c =>
            {
                c.OnTvFeedClientConnected(client.ToViewModel());
            });
        }

        void InvokeTvFeedClientDisconnected(ITvFeedClient client)
        {
            CallOnClients(c =>
            {
                c.OnTvFeedClientDisconnected(client.ToViewModel());
            });
        }

        void InvokeTvFeedClientSubscribed(ITvFeedClient client)
        {
            CallOnClients(c =>
            {
                c.OnTvFeedClientSubscribed(client.ToViewModel());
            });
        }

        /// <summary>
        /// Defaults to not reconnecting; only ListenerOnStopped passes a computed flag.
        /// </summary>
        void InvokeTvFeedStatusChanged(bool listenerReconnecting = false)
        {
            CallOnClients(c =>
            {
                c.OnTvFeedStatusChanged(new TvFeedStatusViewModel()
                {
                    Clients = manager.Clients.ToViewModel(),
                    Listener = listener.ToViewModel(this.configuration, listenerReconnecting)
                });
            });
        }
    }
}
