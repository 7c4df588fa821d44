/*
 * Spreads published messages over a pool of Ably realtime clients that all share one in-memory
 * queue. PublishAsync writes into an unbounded channel, and every pooled RoundRobinConnection is
 * handed that same channel. The constructor starts the minimum number of clients, and a timer
 * repeatedly asks the scaling handler for utilization and whether to add or stop a client. A
 * client joins the handler's Connections dictionary, which the handler and this class share, only
 * after its first Connected event. Closed or Failed events take it out again.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Channels;
using System.Text.Json;
using System.Threading.Tasks;
using IO.Ably;
using IO.Ably.Realtime;
using IO.Ably.Rest;
using IO.Ably.Transport;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using QuadeTra.Ably.ConnectionPool.MessageMonitor;
using System.Linq;
using System.Diagnostics;

namespace QuadeTra.Ably.ConnectionPool
{
    public class RoundRobinPublisher<T> : IAblyPublisher<T>, IDisposable
    {
        private readonly ILogger<RoundRobinPublisher<T>> _logger;
        private readonly Channel<Message<T>> _messageChannel;
        private readonly ClientOptions _ablyOptions;
        private readonly RoundRobinPublisherOptions _publisherOptions;
        private readonly ILoggerFactory _loggerFactory;
        private readonly RoundRobinScalingHandler<T> _scalingHandler;
        private readonly ConcurrentDictionary<string, AblyAckQueueGuardian> _ackQueueMonitors;
        private readonly ILoggerSink? _loggerSink;
        private readonly Channel<MessagePublishFinished>? _notificationChannel;
        private readonly System.Timers.Timer _scalingTimer;
        /// <summary>
        /// Last utilization from the scaling tick; the utilization gauge reads it.
        /// </summary>
        private int _currentPercentage = 0;

        public RoundRobinPublisher(
            ILogger<RoundRobinPublisher<T>> logger,
            ILoggerFactory loggerFactory,
            IOptions<ClientOptions> ablyOptions,
            IOptions<RoundRobinPublisherOptions> publisherOptions,
            RoundRobinScalingHandler<T> scalingHandler,
            ILoggerSink? loggerSink = null,
            Channel<MessagePublishFinished>? notificationChannel = null)
        {
            _scalingHandler = scalingHandler;
            _logger = logger;
            _ablyOptions = ablyOptions.Value;
            _publisherOptions = publisherOptions.Value;
            _loggerFactory = loggerFactory;
            _loggerSink = loggerSink;
            _notificationChannel = notificationChannel;
            _ackQueueMonitors = new ConcurrentDictionary<string, AblyAckQueueGuardian>();
            // The channel may assume at most one concurrent writer, so PublishAsync calls should
            // not overlap. Many readers are allowed, and continuations never run inline on the
            // writer's thread.
            _messageChannel = Channel.CreateUnbounded<Message<T>>(new UnboundedChannelOptions { SingleWriter = true, SingleReader = false, AllowSynchronousContinuations = false });

            // With MinimumPoolSize 3, three clients are started here, but the pool count stays
            // lower until each one reports Connected.
            for (int i = 0; i < _publisherOptions.MinimumPoolSize; i++)
            {
                StartConnection(_messageChannel);
            }

            // Setup scaling and observable metrics
            _scalingTimer = new System.Timers.Timer(_publisherOptions.ScalingLoopPeriod.TotalMilliseconds);
            // This timer is stopped and disposed in Dispose.
            _scalingTimer.Elapsed += Elapsed;
            // Each tick runs Elapsed on a thread-pool thread.
            _scalingTimer.Start();

            // Both gauges are read lazily whenever metrics are collected.
            Static.Meter.CreateObservableGauge("ably_connection_pool_size", () => _scalingHandler.Connections.Count);
            Static.Meter.CreateObservableGauge("ably_connection_pool_utilization", () => _currentPercentage);
        }

        /// <summary>
        /// Any exception from the handler is logged, so one failing tick leaves later ticks
        /// running.
        /// </summary>
        internal void Elapsed(object? sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Computed before TryScale and stored for the gauge even if scaling then throws.
                _currentPercentage = _scalingHandler.CalculateUtilizationPercentage();

                // The handler decides the direction: scaling up starts one more client on the
                // shared channel, scaling down stops one pooled connection.
                _scalingHandler.TryScale(
                    scalingUpAction: () => StartConnection(_messageChannel),
                    scalingDownAction: () => StopRandomConnection()
                );
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Each client gets its own transport factory, so its guardian can close only that client's
        /// transport. Key and client id come from the publisher options, and token auth is switched
        /// off. AutoConnect, log level, transport params and environment come from the shared Ably
        /// options.
        /// </summary>
        internal void StartConnection(Channel<Message<T>> channel)
        {
            var transportFactory = new MessageMonitor.CustomTransportFactory();
            var realtimeClient = new AblyRealtime(new ClientOptions
            {
                Key = _publisherOptions.Key,
                AutoConnect = _ablyOptions.AutoConnect,
                LogLevel = _ablyOptions.LogLevel,
                TransportParams = _ablyOptions.TransportParams,
                Environment = _ablyOptions.Environment,
                TransportFactory = transportFactory,
                UseTokenAuth = false,
                ClientId = _publisherOptions.ClientId,
                LogHandler = _loggerSink
            });

            // The guardian starts its polling timer on construction, before this client has joined
            // the pool.
            var ackQueueMonitor = new AblyAckQueueGuardian(_loggerFactory.CreateLogger<AblyAckQueueGuardian>(),
                realtimeClient,
                transportFactory,
                _publisherOptions.AckMessagesThreshold);

            var ablyConnection = new RoundRobinConnection<T>(
                _loggerFactory.CreateLogger<RoundRobinConnection<T>>(),
                realtimeClient,
                _scalingHandler.Series,
                channel,
                _publisherOptions,
                _notificationChannel);

            realtimeClient.Connect();

            // Shared by all handlers below; null means the client never joined the pool.
            string? poolKey = null;

            // Later reconnects, even with a new connection Id, keep the first key. That prevents a
            // second pool entry and a second StartAsync.
            realtimeClient.Connection.On(ConnectionEvent.Connected, x =>
            {
                _logger.LogInformation("Ably realtime client has connected with Id " + realtimeClient.Connection?.Id);
                // Keyed by the first connection Id; later reconnects keep that entry and read loop.
                if (poolKey != null)
                {
                    return;
                }
                poolKey = realtimeClient.Connection.Id;
                _scalingHandler.Connections.TryAdd(poolKey, ablyConnection);
                _ackQueueMonitors.TryAdd(poolKey, ackQueueMonitor);
                // Started on the thread pool so the Ably event callback returns at once.
                Task.Run(async () =>
                {
                    await ablyConnection.StartAsync();
                });
            });


            realtimeClient.Connection.On(ConnectionEvent.Closed, x =>
            {
                // The ack guardian and the connection are both removed from the pool here.
                if (poolKey == null) return;
                _ackQueueMonitors.TryRemove(poolKey, out _);
                // TryRemove returns false if StopRandomConnection or Dispose already removed the
                // entry, so the connection is disposed only once.
                if (_scalingHandler.Connections.TryRemove(poolKey, out var closed)) closed.Dispose();
            });

            realtimeClient.Connection.On(ConnectionEvent.Failed, x =>
            {
                // Failed follows the same path as Closed.
                if (poolKey == null) return;
                _ackQueueMonitors.TryRemove(poolKey, out _);
                if (_scalingHandler.Connections.TryRemove(poolKey, out var failed)) failed.Dispose();
            });

            realtimeClient.Connection.On(state =>
            {
                // TryWrite never waits; a full bounded notification channel would simply not
                // receive this state change.
                _publisherOptions.ConnectionStateChangedNotificationChannel?.TryWrite(new ConnectionStateChangedInfo(state));
            });
        }

        /// <summary>
        /// Takes the first entry of a ConcurrentDictionary, whose order is unspecified; with an
        /// empty pool nothing happens.
        /// </summary>
        internal void StopRandomConnection()
        {
            if (!_scalingHandler.Connections.Any())
            {
                return;
            }

            var connectionPair = _scalingHandler.Connections.First();
            connectionPair.Value.Stop();

            // A Closed or Failed handler may remove the entry first, leaving connection null here.
            _scalingHandler.Connections.TryRemove(connectionPair.Key, out var connection);
            connection?.Dispose();
        }

        public async Task PublishAsync(Message<T> message)
        {
            // The activity travels with the message, so the connection that dequeues it can
            // continue the same trace.
            var activity = Static.ActivitySource.Trace("RoundRobinPublisher.PublishAsync", message, ActivityKind.Producer);
            activity?.AddEvent(new ActivityEvent("Enqueued"));
            message.Activity = activity;

            // The channel is unbounded, so this does not wait for queue space.
            await _messageChannel.Writer.WriteAsync(message);
        }

        /// <summary>
        /// Disposes every pooled connection, then empties the dictionary.
        /// </summary>
        private void StopConnection()
        {
            if (!_scalingHandler.Connections.Any())
            {
                return;
            }

            foreach (var connection in _scalingHandler.Connections)
            {
                connection.Value.Dispose();
            }

            _scalingHandler.Connections.Clear();
        }

        public void Dispose()
        {
            // Stopped first so later ticks do not start clients while the pool is torn down.
            _scalingTimer.Stop();
            _scalingTimer.Dispose();
            StopConnection();
        }
    }
}
