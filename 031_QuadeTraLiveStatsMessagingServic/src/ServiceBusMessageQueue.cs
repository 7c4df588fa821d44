/*
 * Defines the internal queue contracts: a shared lifecycle with Start, Shutdown and a kind tag;
 * subscription queues that accept a message for one of their subscriptions; and request queues
 * described by request type, response type and routing detail, whose typed form takes a callback
 * that receives the response.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal interface IMessageQueue
    {
        // ReSharper disable once UnusedMemberInSuper.Global
        string Id { get; }
        MessageQueueType QueueType { get; }
        void Start();
        void Shutdown();
    }

    internal interface ISubscriptionQueue : IMessageQueue
    {
        Sub[] Subscriptions { get; }
        bool EnqueueMessage(object message, IMessagePublishContext context, Func<Sub, bool> matchSubscription);
    }

    internal interface IRpcRequestQueue : IMessageQueue
    {
        Type RequestType { get; }
        Type ResponseType { get; }
        RoutingDetail RoutingDetail { get; }
    }

    internal interface IRpcRequestQueue<in TRequest, out TResponse>
        : IRpcRequestQueue
    {
        bool EnqueueRequest(TRequest request, IMessagePublishContext context, Action<TResponse> handleResponse);
    }

    internal enum MessageQueueType
    {
        None,
        Subscription,
        RequestHandler
    }
}
