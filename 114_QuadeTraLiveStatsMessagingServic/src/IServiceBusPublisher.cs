/*
 * Publisher side of the bus. It offers fire-and-forget publishing and request calls that return
 * the response directly. Either can take a timeout or a callback that edits the outgoing publish
 * context, and an event reports when publishing completes.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public interface IServiceBusPublisher
    {
        event EventHandler<MessagePublishCompletedEventArgs> MessagePublishingCompleted;

        void Publish<T>(T message);

        void Publish<T>(T message, Action<IMessagePublishContext> publishContextConfigurator);

        TResponse Request<TRequest, TResponse>(TRequest request);

        TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout);

        TResponse Request<TRequest, TResponse>(TRequest request, Action<IMessagePublishContext> publishContextConfigurator);

        TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout, Action<IMessagePublishContext> publishContextConfigurator);
    }
}
