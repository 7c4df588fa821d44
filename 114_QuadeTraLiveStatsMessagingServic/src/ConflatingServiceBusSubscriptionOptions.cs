/*
 * Immutable holder that pairs a subscription's ServiceBusSubscriptionOptions with a consumer
 * thread count; both values are stored exactly as given, with no check for null options or
 * non-positive counts.
 */
namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class ConflatingServiceBusSubscriptionOptions
    {
        public ConflatingServiceBusSubscriptionOptions(ServiceBusSubscriptionOptions subscriptionOptions,
            int serviceBusConsumerThreads)
        {
            SubscriptionOptions = subscriptionOptions;
            ServiceBusConsumerThreads = serviceBusConsumerThreads;
        }

        public ServiceBusSubscriptionOptions SubscriptionOptions { get; }
        public int ServiceBusConsumerThreads { get; }
    }
}
