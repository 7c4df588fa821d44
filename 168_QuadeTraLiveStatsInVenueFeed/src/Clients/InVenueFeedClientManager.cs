/*
 * Keeps the connected in-venue feed clients in a concurrent dictionary keyed by remote IP and
 * port, and republishes their arrival and departure as its own events. The listener's
 * ClientConnected event adds a client and subscribes to its Disconnected event; when that fires,
 * the client is removed and unsubscribed, and ClientDisconnected is raised. When the state service
 * reports the feed stopped, every current client is told to disconnect, and any removal then comes
 * back through that same Disconnected path. Dispose, also called from the finalizer, detaches from
 * the listener, the state service and the clients still held.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    /// <summary>
    ///     Manages the clients connected via the <see cref="InVenueFeedListener" /> and provides wrappers for
    ///     <see cref="IInVenueFeedClient" />s.
    /// </summary>
    public sealed class InVenueFeedClientManager : IInVenueFeedClientManager, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(InVenueFeedClientManager));
        private readonly IInVenueFeedStateService _inVenueFeedStateService;
        private readonly IInVenueFeedListener _listener;

        /// <summary>
        /// The dictionary passed in becomes the live client store, so a caller holding the same
        /// instance sees every addition and removal; the public constructor supplies a fresh empty
        /// one. The subscriptions made here are removed only in Dispose.
        /// </summary>
        internal InVenueFeedClientManager(IInVenueFeedListener listener, IInVenueFeedStateService inVenueFeedStateService,
            ConcurrentDictionary<string, IInVenueFeedClient> clients)
        {
            _listener = listener;
            _inVenueFeedStateService = inVenueFeedStateService;
            clientDictionary = clients;

            _listener.Started += ListenerOnStarted;
            _listener.Stopped += ListenerOnStopped;
            _listener.ClientConnected += ListenerOnClientConnected;

            _inVenueFeedStateService.InVenueFeedStopped += InVenueFeedStateServiceOnInVenueFeedStopped;
        }

        public InVenueFeedClientManager(IInVenueFeedListener listener, IInVenueFeedStateService inVenueFeedStateService)
            : this(listener, inVenueFeedStateService, new ConcurrentDictionary<string, IInVenueFeedClient>())
        {
        }

        private ConcurrentDictionary<string, IInVenueFeedClient> clientDictionary { get; }

        public event EventHandler<InVenueFeedClientEventArgs> ClientConnected;
        public event EventHandler<InVenueFeedClientEventArgs> ClientDisconnected;

        /// <inheritdoc />
        public IReadOnlyCollection<IInVenueFeedClient> Clients
        {
            // ToArray takes a snapshot, so callers and the loops below can iterate while handlers
            // add or remove entries concurrently.
            get { return clientDictionary.Values.ToArray(); }
        }

        public void Dispose()
        {
            _listener.Started -= ListenerOnStarted;
            _listener.Stopped -= ListenerOnStopped;
            _listener.ClientConnected -= ListenerOnClientConnected;

            _inVenueFeedStateService.InVenueFeedStopped -= InVenueFeedStateServiceOnInVenueFeedStopped;

            // Each client still in the dictionary has its Disconnected handler removed and is
            // dropped from the store, but Disconnect is not called on it.
            foreach (var c in Clients)
            {
                UnsubscribeFromClient(c);
            }
        }

        /// <summary>
        ///     Disconnect all the currently connected clients.
        /// </summary>
        /// <remarks>Calling this method will result in the clients being disposed and removed from the collection.</remarks>
        public void DisconnectAllClients()
        {
            _logger.Debug("Disconnecting all clients");
            foreach (var c in Clients)
            {
                // Nothing is removed from the dictionary here; removal happens only if a client
                // raises Disconnected and ClientOnDisconnected runs.
                c.Disconnect();
            }
        }

        private void UnsubscribeFromClient(IInVenueFeedClient c)
        {
            var key = BuildClientKey(c);
            // The out argument replaces c with the instance stored under the key, so the handler
            // is detached from the registered client even if a different object with the same IP
            // and port was passed in. If the key is absent, nothing is unsubscribed.
            if (!clientDictionary.TryRemove(key, out c))
            {
                return;
            }
            c.Disconnected -= ClientOnDisconnected;
        }

        // use a finalizer so that InVenueFeedClientManager can still be garbage collected without needing to dispose
        ~InVenueFeedClientManager()
        {
            Dispose();
        }

        private static string BuildClientKey(IInVenueFeedClient client)
        {
            // IP and port are joined with a colon, so two connections from one host on different
            // ports are tracked as separate entries.
            return $"{client.RemoteIp}:{client.RemotePort}";
        }

        #region Event handlers

        private void ListenerOnClientConnected(object sender, InVenueFeedClientEventArgs e)
        {
            var client = e.Client;
            var key = BuildClientKey(client);
            // A connection whose IP and port match an existing entry is ignored: it gets no
            // Disconnected handler and no ClientConnected event is raised for it.
            if (!clientDictionary.TryAdd(key, client))
            {
                return;
            }
            client.Disconnected += ClientOnDisconnected;
            InvokeClientConnected(client);
        }

        private void ClientOnDisconnected(object sender, EventArgs eventArgs)
        {
            var client = (IInVenueFeedClient)sender;
            UnsubscribeFromClient(client);

            // ClientDisconnected is raised even when UnsubscribeFromClient found no matching key.
            InvokeClientDisconnected(client);
        }

        private void ListenerOnStopped(object sender, EventArgs eventArgs)
        {
        }

        private void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
        }

        private void InVenueFeedStateServiceOnInVenueFeedStopped(object sender, InVenueFeedStateEventArgs args)
        {
            try
            {
                // Exceptions are logged and swallowed so a failure while disconnecting does not
                // propagate back into the state service's event raise.
                DisconnectAllClients();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error while disconnecting all clients.");
            }
        }

        #endregion

        #region Event invokers

        private void InvokeClientConnected(IInVenueFeedClient client)
        {
            try
            {
                // Subscriber exceptions are caught and logged so they never reach the listener
                // that raised its own ClientConnected event.
                ClientConnected?.Invoke(this, new InVenueFeedClientEventArgs(client));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while invoking ClientConnected");
            }
        }

        private void InvokeClientDisconnected(IInVenueFeedClient client)
        {
            try
            {
                ClientDisconnected?.Invoke(this, new InVenueFeedClientEventArgs(client));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while invoking ClientDisconnected");
            }
        }

        #endregion
    }
}
