using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
	/// <summary>
	/// Fluent builder; each With call overwrites the earlier value and returns the same instance.
	/// </summary>
	public sealed class InMemoryServiceBusFactory : IInMemoryServiceBusFactory
	{
        private InMemoryServiceBusOptions options;
        private IRoutingParametersExtractor routingParametersExtractor;

        private InMemoryServiceBusFactory() { }

        public static InMemoryServiceBusFactory New()
        {
            return new InMemoryServiceBusFactory();
        }

        public InMemoryServiceBusFactory WithOptions(InMemoryServiceBusOptions newOptions)
        {
            if (newOptions == null) throw new ArgumentNullException(nameof(newOptions));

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
        /// call returns a separate bus that shares no queues with the others.
        /// </summary>
        public IServiceBus CreateServiceBus()
        {
            var extractor = routingParametersExtractor ?? new RoutingParametersExtractor();
            return new ServiceBus(extractor, options ?? InMemoryServiceBusOptions.Default);
        }
    }
}
