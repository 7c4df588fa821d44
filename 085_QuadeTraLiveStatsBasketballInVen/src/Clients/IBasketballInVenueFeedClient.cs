/*
 * Contract for a disposable feed client that holds its subscribed message types, a pending
 * play-by-play flag and the last action sequence id. A change event is raised through
 * InvokeSubscribedMessageTypesChanged.
 */
using System;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.InVenueFeed.Clients;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients
{
    public interface IBasketballInVenueFeedClient : IInVenueFeedClient, IDisposable
    {
        ReadOnlySet<MessageType> SubscribedMessageTypes { get; set; }

        bool PlayByPlayOnConnectPending { get; set; }

        int? LastActionSequenceId { get; set; }

        event EventHandler SubscribedMessageTypesChanged;

        void SetSerializer(QuadeTra.LiveStats.InVenueFeed.Serialization.IMessageSerializer serializer);

        void InvokeSubscribedMessageTypesChanged();

        void StartListening();
    }
}
