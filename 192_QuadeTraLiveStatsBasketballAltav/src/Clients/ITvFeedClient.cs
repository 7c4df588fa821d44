/*
 * Extends the shared feed client contract with a settable set of subscribed message types, a
 * pending play-by-play flag and typed per-message handler registration, and adds disposal.
 */
using System;
using QuadeTra.LiveStats.TvFeed;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients {
    public interface ITvFeedClient : QuadeTra.LiveStats.TvFeed.ITvFeedClient, IDisposable
    {
        Core.ReadOnlySet<MessageType> SubscribedMessageTypes { get; set; }
        bool PlayByPlayOnConnectPending { get; set; }
        void RegisterMessageHandler<TMessage>(TvFeedMessageHandler<TMessage> handler)
            where TMessage : MessageBase;
    }
}
