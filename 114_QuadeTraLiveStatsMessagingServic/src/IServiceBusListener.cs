/*
 * Subscriber side of the bus. A handler registers under a subscription id with queue options, for
 * one message type, for several types at once, or as request-response, and is removed by that id.
 * Two events report whether message processing completed or failed.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public interface IServiceBusListener
    {
        event EventHandler<MessageProcessingCompletedEventArgs> MessageProcessingCompleted;

        event EventHandler<MessageProcessingFailedEventArgs> MessageProcessingFailed;

        void Subscribe<T>(string subscriptionId,
                          Sub<T> subscription,
                          ServiceBusSubscriptionOptions subscriptionOptions);

        void SubscribeMulti(
            string subscriptionId,
            ServiceBusSubscriptionOptions subscriptionOptions,
            params Sub[] subscriptions);

        void Subscribe<TRequest, TResponse>(string subscriptionId,
                                            RpcSub<TRequest, TResponse> subscription,
                                            ServiceBusSubscriptionOptions subscriptionOptions);

        void Unsubscribe(string subscriptionId);
    }
}
