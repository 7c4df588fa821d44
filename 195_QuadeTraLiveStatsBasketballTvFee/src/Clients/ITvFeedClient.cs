/*
 * Defines the basketball feed client on top of the core client interface and IDisposable. It adds
 * typed message-handler registration, a replaceable set of subscribed message types and a pending
 * play-by-play flag.
 */
using QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients
{
    /// <summary>
    /// Contravariant in TMessage, so a handler that accepts MessageBase can be used wherever a
    /// handler for a derived message type is expected.
    /// </summary>
    public delegate void TvFeedMessageHandler<in TMessage>(ITvFeedClient client, TMessage message) where TMessage : MessageBase;
    public delegate ITvFeedClient TvFeedClientBuilder(System.Net.Sockets.Socket socket);

    /// <summary>
    /// The base is fully qualified because this declaration reuses its name. Inside this namespace,
    /// an unqualified ITvFeedClient, as in the delegates above, means this interface rather than
    /// the imported one.
    /// </summary>
    public interface ITvFeedClient : QuadeTra.LiveStats.TvFeed.ITvFeedClient, System.IDisposable
    {
        ReadOnlySet<MessageType> SubscribedMessageTypes { get; set; }
        bool PlayByPlayOnConnectPending { get; set; }

        void RegisterMessageHandler<TMessage>(TvFeedMessageHandler<TMessage> handler) where TMessage: MessageBase;
    }
}
