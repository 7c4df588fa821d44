/*
 * Builds in-memory service buses. New gives a factory with nothing set, and WithOptions and
 * WithRoutingParametersExtractor store their values and return the same instance so calls can be
 * chained. CreateServiceBus hands every bus this factory's three queue maps, so a subscription
 * made through one bus is visible to Publish and Request on every other bus from the same factory.
 */
using System;
using System.Collections.Concurrent;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
	public sealed class InMemoryServiceBusFactory : IInMemoryServiceBusFactory
	{
        private InMemoryServiceBusOptions options;
        private IRoutingParametersExtractor routingParametersExtractor;
        /// <summary>
        /// Every queue keyed by subscription id, which keeps ids unique across all buses of this
        /// factory.
        /// </summary>
        private readonly ConcurrentDictionary<string, IMessageQueue> queues = new ConcurrentDictionary<string, IMessageQueue>();
        /// <summary>
        /// Subscription queues grouped by the exact message type they handle, which is what Publish
        /// looks up.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConcurrentSet<ISubscriptionQueue>> subQueues = new ConcurrentDictionary<Type, ConcurrentSet<ISubscriptionQueue>>();
        /// <summary>
        /// RPC queues grouped by the pair of request type and response type, which is what Request
        /// looks up.
        /// </summary>
        private readonly ConcurrentDictionary<Tuple<Type, Type>, ConcurrentSet<IRpcRequestQueue>> rpcQueues = new ConcurrentDictionary<Tuple<Type, Type>, ConcurrentSet<IRpcRequestQueue>>();

        /// <summary>
        /// Private, so instances come only from New.
        /// </summary>
        private InMemoryServiceBusFactory() { }

        public static InMemoryServiceBusFactory New()
        {
            return new InMemoryServiceBusFactory();
        }

        public InMemoryServiceBusFactory WithOptions(InMemoryServiceBusOptions newOptions)
        {
            if (newOptions == null) throw new ArgumentNullException(nameof(newOptions));

            // A later call replaces the stored value, but buses already created keep the options
            // they were given.
            options = newOptions;
            return this;
        }

        public InMemoryServiceBusFactory WithRoutingParametersExtractor(IRoutingParametersExtractor newRoutingParametersExtractor)
        {
            if (newRoutingParametersExtractor == null) throw new ArgumentNullException(nameof(newRoutingParametersExtractor));

            routingParametersExtractor = newRoutingParametersExtractor;
            return this;
        }

        /// <summary>
        /// Unset parts fall back to defaults, so CreateServiceBus works straight after New(). Each
        /// call returns a separate bus that shares its queues with the others from this factory, so
        /// they exchange messages.
        /// </summary>
        public IServiceBus CreateServiceBus()
        {
            var extractor = routingParametersExtractor ?? new RoutingParametersExtractor();
            return new ServiceBus(extractor, options ?? InMemoryServiceBusOptions.Default, queues, subQueues, rpcQueues);
        }
    }
}
