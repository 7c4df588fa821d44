/*
 * Builds publishers without a dependency injection container. Each method makes a scaling handler
 * with its own typed logger, then passes that handler, the Ably client options and the publisher
 * options into the matching publisher, so the publisher and its handler share one options object.
 */
using QuadeTra.Ably.ConnectionPool.MessageMonitor;
using IO.Ably;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.Ably.ConnectionPool.Factories
{
    public static class AblyPublisherFactory
    {
        public static IAblyPublisher<T> GetRoundRobinPublisher<T>(ILoggerFactory loggerFactory, IOptions<ClientOptions> ablyOptions, IOptions<RoundRobinPublisherOptions> publisherOptions)
        {
            // The handler is created first because the publisher needs it at construction: the
            // round robin publisher opens its minimum pool straight away.
            var scalingHandler = new RoundRobinScalingHandler<T>(loggerFactory.CreateLogger<RoundRobinScalingHandler<T>>(), publisherOptions);
            return new RoundRobinPublisher<T>(loggerFactory.CreateLogger<RoundRobinPublisher<T>>(), loggerFactory, ablyOptions, publisherOptions, scalingHandler);
        }

        public static IAblyPublisher<T> GetConnectionPerChannelPublisher<T>(ILoggerFactory loggerFactory, IOptions<ClientOptions> ablyOptions, IOptions<ConnectionPerChannelPublisherOptions> publisherOptions)
        {
            // Same pattern as the round robin case, using the per-channel handler and options.
            var scalingHandler = new ConnectionPerChannelScalingHandler<T>(loggerFactory.CreateLogger<ConnectionPerChannelScalingHandler<T>>(), publisherOptions);
            return new ConnectionPerChannelPublisher<T>(loggerFactory.CreateLogger<ConnectionPerChannelPublisher<T>>(), loggerFactory, ablyOptions, publisherOptions, scalingHandler);
        }
    }
}
