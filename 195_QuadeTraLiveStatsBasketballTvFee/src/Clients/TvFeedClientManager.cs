/*
 * Tracks the clients a listener reports, keyed by their remote "ip:port", and re-raises their
 * connect, disconnect and subscription changes as its own events, with the manager as sender. A
 * client enters the dictionary when the listener raises ClientConnected. It leaves when it raises
 * Disconnected, and its handlers are detached before ClientDisconnected fires.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients
{
    public sealed class TvFeedClientManager : ITvFeedClientManager, IDisposable
    {
        static readonly ILogger Logger = LoggerManager.GetLogger(typeof(TvFeedClientManager));

        ConcurrentDictionary<string, ITvFeedClient> ClientDictionary { get; }

        /// <summary>
        /// Returns a copy of the current values, so callers can iterate it while clients are added
        /// or removed.
        /// </summary>
        public System.Collections.Generic.List<ITvFeedClient> Clients => ClientDictionary.Values.ToList();

        ITvFeedListener Listener { get; }

        public TvFeedClientManager(ITvFeedListener listener)
        {
            Listener = listener;

            ClientDictionary = new ConcurrentDictionary<string, ITvFeedClient>();

            Listener.Started += ListenerOnStarted;
            Listener.Stopped += ListenerOnStopped;
            Listener.ClientConnected += ListenerOnClientConnected;
        }

        public void Dispose()
        {
            Listener.Started -= ListenerOnStarted;
            Listener.Stopped -= ListenerOnStopped;
            Listener.ClientConnected -= ListenerOnClientConnected;

            // Detaches from each client and drops it from the dictionary without disconnecting it.
            foreach (var c in Clients)
                UnsubscribeFromClient(c);
        }

        public event EventHandler<TvFeedClientEventArgs> ClientConnected;
        public event EventHandler<TvFeedClientEventArgs> ClientDisconnected;
        public event EventHandler<TvFeedClientEventArgs> ClientSubscribed;

        public void DisconnectAllClients()
        {
            Logger.Debug("Disconnecting all clients");

            // Each Disconnect raises the client's Disconnected event, which removes that client
            // from the dictionary; iterating the copy from Clients lets that happen during the
            // loop.
            foreach (var c in Clients)
                c.Disconnect();
        }

        void UnsubscribeFromClient(ITvFeedClient c)
        {
            var key = BuildClientKey(c);
            // TryRemove replaces c with the stored instance, and handlers are detached from that
            // instance; if the key is absent, nothing is detached.
            if (ClientDictionary.TryRemove(key, out c))
            {
                c.Disconnected -= ClientOnDisconnected;
                c.SubscribedMessageTypesChanged -= ClientOnSubscribed;
            }
        }

        ~TvFeedClientManager()
        {
            Dispose();
        }

        static string BuildClientKey(ITvFeedClient client)
        {
            return $"{client.RemoteIp}:{client.RemotePort}";
        }

        void ListenerOnClientConnected(object sender, TvFeedClientEventArgs tvFeedClientEventArgs)
        {
            var client = (ITvFeedClient)tvFeedClientEventArgs.Client;
            var key = BuildClientKey(client);

            // A client whose key is already present is not stored, gets no handlers and raises no
            // ClientConnected.
            if (ClientDictionary.TryAdd(key, client))
            {
                client.Disconnected += ClientOnDisconnected;
                client.SubscribedMessageTypesChanged += ClientOnSubscribed;
                InvokeClientConnected(client);
            }
        }

        void ClientOnDisconnected(object sender, EventArgs eventArgs)
        {
            var client = (ITvFeedClient)sender;

            // Removed before the event is raised, so ClientDisconnected handlers no longer find
            // the client in Clients.
            UnsubscribeFromClient(client);

            InvokeClientDisconnected(client);
        }

        void ClientOnSubscribed(object sender, EventArgs eventArgs)
        {
            var client = (ITvFeedClient)sender;

            InvokeClientSubscribed(client);
        }

        /// <summary>
        /// Listener start and stop are subscribed to but do no work.
        /// </summary>
        void ListenerOnStopped(object sender, EventArgs eventArgs)
        {
        }

        void ListenerOnStarted(object sender, EventArgs eventArgs)
        {
        }

        void InvokeClientConnected(ITvFeedClient client)
        {
            try
            {
                var handler = ClientConnected;
                handler?.Invoke(this, new TvFeedClientEventArgs(client));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while invoking ClientConnected");
            }
        }

        void InvokeClientDisconnected(ITvFeedClient client)
        {
            try
            {
                var handler = ClientDisconnected;
                handler?.Invoke(this, new TvFeedClientEventArgs(client));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while invoking ClientDisconnected");
            }
        }

        void InvokeClientSubscribed(ITvFeedClient client)
        {
            try
            {
                var handler = ClientSubscribed;
                handler?.Invoke(this, new TvFeedClientEventArgs(client));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while invoking ClientSubscribed");
            }
        }
    }
}
