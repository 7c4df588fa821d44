using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Clients;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Clients
{
    /// <summary>
    /// A connected football in-venue feed client: what it subscribed to in its parameters message
    /// and how far it has been sent the game's messages (or domain events).
    /// </summary>
    public interface IFootballInVenueFeedClient : IInVenueFeedClient
    {
        int? LastSequenceId { get; set; }

        ReadOnlySet<MessageType> SubscribedMessageTypes { get; set; }

        event EventHandler SubscribedMessageTypesChanged;

        bool PlayByPlayOnConnectPending { get; set; }

        bool DomainEventsOnly { get; set; }
    }
}
