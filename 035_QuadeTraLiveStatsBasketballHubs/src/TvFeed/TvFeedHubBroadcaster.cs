/*
 * Relays TV feed listener events and in-venue client events to connected hub clients. The
 * constructor subscribes to the listener's start and stop events and to the client manager's
 * subscribe, connect and disconnect events. Each handler sends one event-specific notification and
 * then a full status snapshot of the listener and every managed client, both through the base
 * class's CallOnClients. Dispose detaches every handler so the listener and manager stop calling
 * into this instance.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.TvFeed;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
    public class TvFeedHubBroadcaster : HubBroadcaster<TvFeedHub, ITvFeedHubClient>, IDisposable
    {
        /// <summary>
        /// Read from the environment once at construction and passed to every listener view-model
        /// conversion.
        /// </summary>
        private readonly EnvironmentConfiguration configuration;
        private readonly ITvFeedListener listener;
        private readonly IInVenueFeedClientManager manager;

        public TvFeedHubBroadcaster(GameManager gameManager, ITvFeedListener listener,
            IInVenueFeedClientManager manager, LiveStatsEnvironment environment, IFixtureHubClientConnectionManager connectionManager)
            : base(connectionManager)
        {
            this.listener = listener;
            this.manager = manager;
            configuration = environment.Configuration;
            // Each += here has a matching -= in Dispose; a subscription added without its removal
            // there keeps this object referenced by the publisher and still receiving events after
            // disposal.
            listener.Started += ListenerOnStarted;
            listener.Stopped += ListenerOnStopped;
            manager.ClientSubscribed += ManagerOnClientSubscribed;
            manager.ClientConnected += ManagerOnClientConnected;
            manager.ClientDisconnected += ManagerOnClientDisconnected;
        }

        public void Dispose()
        {
            listener.Started -= ListenerOnStarted;
            listener.Stopped -= ListenerOnStopped;
            manager.ClientSubscribed -= ManagerOnClientSubscribed;
            manager.ClientConnected -= ManagerOnClientConnected;
            manager.ClientDisconnected -= ManagerOnClientDisconnected;
        }

        #region Event Handlers 

        private void ListenerOnStopped(object sender, TvFeedListenerStoppedEventArgs tvFeedListenerStoppedEventArgs)
        {
            // A stop whose reason is in the reconnector's restart set counts as reconnecting, and
            // that same true value goes into both the stopped notification and the status
            // snapshot; any other reason yields false in both.
            var listenerReconnecting =
                InVenueFeedListenerReconnector.RestartReasons.Contains(tvFeedListenerStoppedEventArgs.Reason);
            InvokeTvFeedListenerStopped(listenerReconnecting);
            InvokeTvFeedStatusChanged(listenerReconnecting);
        }

        private void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
            InvokeTvFeedListenerStarted();
            InvokeTvFeedStatusChanged();
        }

        private void ManagerOnClientSubscribed(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            // The cast throws InvalidCastException if the event carries a client that is not an
            // IInVenueFeedClient; the connect and disconnect handlers cast the same way.
            InvokeTvFeedClientSubscribed((IInVenueFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        private void ManagerOnClientDisconnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            InvokeTvFeedClientDisconnected((IInVenueFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        private void ManagerOnClientConnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            InvokeTvFeedClientConnected((IInVenueFeedClient)tvFeedClientEventArgs.Client);
            InvokeTvFeedStatusChanged();
        }

        #endregion

        #region Invoke Hub Methods

        private void InvokeTvFeedListenerStarted()
        {
            CallOnClients(c => c.OnTvFeedListenerStarted(listener.ToViewModel(configuration)));
        }

        private void InvokeTvFeedListenerStopped(bool listenerReconnecting)
        {
            CallOnClients(c => c.OnTvFeedListenerStopped(listener.ToViewModel(configuration, listenerReconnecting)));
        }

        private void InvokeTvFeedClientConnected(IInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientConnected(client.ToViewModel()));
        }

        private void InvokeTvFeedClientDisconnected(IInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientDisconnected(client.ToViewModel()));
        }

        private void InvokeTvFeedClientSubscribed(IInVenueFeedClient client)
        {
            CallOnClients(c => c.OnTvFeedClientSubscribed(client.ToViewModel()));
        }

        /// <summary>
        /// The flag defaults to false, so only the stopped handler can report the listener as
        /// reconnecting. The snapshot is built inside the lambda, so manager and listener state are
        /// read when the lambda runs, not when this method is called.
        /// </summary>
        private void InvokeTvFeedStatusChanged(bool listenerReconnecting = false)
        {
            CallOnClients(c => c.OnTvFeedStatusChanged(new TvFeedStatusViewModel
            {
                Clients = ((IEnumerable<IInVenueFeedClient>)manager.Clients).ToViewModel(),
                Listener = listener.ToViewModel(configuration, listenerReconnecting)
            }));
        }

        #endregion
    }
}
