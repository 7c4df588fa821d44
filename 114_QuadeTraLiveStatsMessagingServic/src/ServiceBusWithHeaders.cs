/*
 * Decorator over another IServiceBus. It adds a fixed set of headers to every outgoing publish and
 * request, and passes subscriptions, unsubscribe, disposal and all three events straight to the
 * wrapped bus. Each outgoing call wraps the caller's configurator in a lambda that adds the stored
 * headers first and then runs the caller's configurator. Overloads without a configurator or
 * timeout call the fuller overloads with an empty configurator, so every path goes through
 * Configure.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class ServiceBusWithHeaders : IServiceBus
    {
        private readonly IServiceBus serviceBusBase;
        /// <summary>
        /// Kept as passed in and enumerated again for every outgoing message. A lazily evaluated
        /// sequence is therefore re-run each time.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> headers;

        /// <summary>
        /// The cast makes the call bind to the IEnumerable constructor rather than to this params
        /// constructor itself.
        /// </summary>
        public ServiceBusWithHeaders(IServiceBus serviceBusBase, params KeyValuePair<string, string>[] headers)
            : this(serviceBusBase, (IEnumerable<KeyValuePair<string, string>>) headers)
        {

        }

        public ServiceBusWithHeaders(IServiceBus serviceBusBase, IEnumerable<KeyValuePair<string, string>> headers)
        {
            this.serviceBusBase = serviceBusBase;
            this.headers = headers;
        }

        /// <summary>
        /// The empty lambda still goes through Configure, so the fixed headers are added even when
        /// the caller gives no configurator.
        /// </summary>
        public void Publish<T>(T message) => Publish(message, a => { });

        public void Publish<T>(T message, Action<IMessagePublishContext> publishContextConfigurator) => serviceBusBase.Publish(message, c =>
        {
            Configure(c, publishContextConfigurator);
        });

        public TResponse Request<TRequest, TResponse>(TRequest request) => Request<TRequest, TResponse>(request, a => { });

        public TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout) => Request<TRequest, TResponse>(request, timeout, a => { });

        public TResponse Request<TRequest, TResponse>(TRequest request, Action<IMessagePublishContext> publishContextConfigurator) => serviceBusBase.Request<TRequest, TResponse>(request, c =>
        {
            Configure(c, publishContextConfigurator);
        });

        public TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout, Action<IMessagePublishContext> publishContextConfigurator) => serviceBusBase.Request<TRequest, TResponse>(request, timeout, c =>
        {
            Configure(c, publishContextConfigurator);
        });



        /// <summary>
        /// The subscription methods pass through unchanged. Headers are added only on the outgoing
        /// side, never to subscriptions.
        /// </summary>
        public void Subscribe<T>(string subscriptionId, Sub<T> subscription, ServiceBusSubscriptionOptions subscriptionOptions) => serviceBusBase.Subscribe(subscriptionId, subscription, subscriptionOptions);

        public void SubscribeMulti(string subscriptionId, ServiceBusSubscriptionOptions subscriptionOptions, params Sub[] subscriptions) => serviceBusBase.SubscribeMulti(subscriptionId, subscriptionOptions, subscriptions);

        public void Subscribe<TRequest, TResponse>(string subscriptionId, RpcSub<TRequest, TResponse> subscription, ServiceBusSubscriptionOptions subscriptionOptions) => serviceBusBase.Subscribe(subscriptionId, subscription, subscriptionOptions);

        public void Unsubscribe(string subscriptionId) => serviceBusBase.Unsubscribe(subscriptionId);

        public void Dispose() => serviceBusBase.Dispose();

        /// <summary>
        /// The event accessors hand each handler to the wrapped bus, so handlers are stored there
        /// and removing one here removes it there.
        /// </summary>
        public event EventHandler<MessagePublishCompletedEventArgs> MessagePublishingCompleted
        {
            add { serviceBusBase.MessagePublishingCompleted += value; }
            remove { serviceBusBase.MessagePublishingCompleted -= value; }
        }

        public event EventHandler<MessageProcessingCompletedEventArgs> MessageProcessingCompleted
        {
            add { serviceBusBase.MessageProcessingCompleted += value; }
            remove { serviceBusBase.MessageProcessingCompleted -= value; }
        }

        public event EventHandler<MessageProcessingFailedEventArgs> MessageProcessingFailed
        {
            add { serviceBusBase.MessageProcessingFailed += value; }
            remove { serviceBusBase.MessageProcessingFailed -= value; }
        }

        /// <summary>
        /// The fixed headers go in before the caller's configurator runs, so the configurator sees
        /// them already present and acts on the context after them. A null configurator is skipped.
        /// </summary>
        private void Configure(IMessagePublishContext context, Action<IMessagePublishContext> configurator)
        {
            AddHeaders(context);

            configurator?.Invoke(context);
        }

        private void AddHeaders(IMessagePublishContext context)
        {
            // An empty sequence adds nothing, leaving only what the caller configures.
            foreach (var header in headers)
            {
                context.AddHeader(header.Key, header.Value);
            }
        }
    }
}
