/*
 * Builds a round-robin Ably publisher for one client config. Create assembles two option sets, the
 * Ably client options and the pool's scaling options. It then wires them, together with a new
 * scaling handler, into a RoundRobinPublisher. Only the log level, the client id (taken from the
 * fixture id) and the notification channel vary per config; every other setting is fixed.
 * Connection state changes from the publisher are written into the writer obtained from the shared
 * connection observer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Channels;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using IO.Ably;
using IO.Ably.Transport;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably.Factories;

public class RoundRobinPublisherFactory<T> : IPublisherFactory<T>
{
    private readonly ILoggerFactory _loggerFactory;
    private readonly IAblyConnectionObserver _ablyConnectionObserver;

    public RoundRobinPublisherFactory(ILoggerFactory loggerFactory,
        IAblyConnectionObserver ablyConnectionObserver)
    {
        _loggerFactory = loggerFactory;
        _ablyConnectionObserver = ablyConnectionObserver;
    }

    public IAblyPublisher<T> Create(AblyClientConfig clientConfig)
    {
        return GetRoundRobinPublisher(_loggerFactory, CreateClientOptions(clientConfig),
            CreatePublisherOptions(clientConfig), clientConfig);
    }

    /// <summary>
    /// AutoConnect makes the client start connecting as soon as it is built. With QueueMessages
    /// false, the Ably client does not buffer publishes made while it is not connected.
    /// </summary>
    private IOptions<ClientOptions> CreateClientOptions(AblyClientConfig clientConfig) =>
        Options.Create(new ClientOptions
        {
            AutoConnect = true,
            LogLevel = clientConfig.LogLevel,
            TransportParams = new Dictionary<string, object>()
            {
                { "ackRollup", "0" }
            },
            Environment = "quadetra",
            TransportFactory = new QuadeTra.Ably.ConnectionPool.MessageMonitor.CustomTransportFactory(),
            LogHandler = new AblyLogHandler(_loggerFactory),
            QueueMessages = false
        });

    /// <summary>
    /// Every publisher gets the same scaling limits; only ClientId and the state-change channel
    /// differ, and the channel writer comes from the injected observer.
    /// </summary>
    private IOptions<RoundRobinPublisherOptions> CreatePublisherOptions(AblyClientConfig clientConfig) =>
        Options.Create(new RoundRobinPublisherOptions()
        {
            DownscaleThreshold = 30,
            LookbackSpan = TimeSpan.FromSeconds(60),
            MinimumPoolSize = 1,
            RateLimit = 100,
            ScaledownAfter = TimeSpan.FromSeconds(30),
            UpscaleThreshold = 60,
            ScalingLoopPeriod = TimeSpan.FromSeconds(10),
            RetryEnabled = true,
            ClientId = clientConfig.FixtureId,
            ConnectionStateChangedNotificationChannel = _ablyConnectionObserver.GetChannelWriter()
        });

    private RoundRobinPublisher<T> GetRoundRobinPublisher(ILoggerFactory loggerFactory,
        IOptions<ClientOptions> ablyOptions,
        IOptions<RoundRobinPublisherOptions> publisherOptions, AblyClientConfig ablyClientConfig)
    {
        // The scaling handler receives the same options instance as the publisher, so both read
        // identical thresholds and periods.
        var roundRobinScalingHandler =
            new RoundRobinScalingHandler<T>(loggerFactory.CreateLogger<RoundRobinScalingHandler<T>>(),
                publisherOptions);

        return new RoundRobinPublisher<T>(loggerFactory.CreateLogger<RoundRobinPublisher<T>>(),
            loggerFactory,
            ablyOptions,
            publisherOptions,
            roundRobinScalingHandler,
            new AblyLogHandler(_loggerFactory),
            ablyClientConfig.NotificationChannel);
    }
}
