/*
 * Publishes messages to Ably over one realtime connection per channel name. A shared scaling
 * handler holds the per-channel connections, queues and last-activity times. PublishAsync puts
 * each message on its channel's queue, and on a channel's first message it asks the handler to
 * create the connection, passing CreateConnection as the factory. The connection built there is
 * started only when its realtime client reports Connected, and an ack monitor is tracked by
 * connection id from Connected until Failed or Closing. A timer started in the constructor calls
 * the handler's ScaleDown on every tick, and Dispose disposes the pooled connections.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using QuadeTra.Ably.ConnectionPool.MessageMonitor;
using IO.Ably;
using IO.Ably.Realtime;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Channel = System.Threading.Channels.Channel;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using ITransportFactory = IO.Ably.Transport.ITransportFactory;
using Timer = System.Timers.Timer;

namespace QuadeTra.Ably.ConnectionPool
{
    public class ConnectionPerChannelPublisher<T> : IAblyPublisher<T>, IDisposable
    {
        private readonly ILogger _logger;
        private readonly ConnectionPerChannelPublisherOptions _options;
        private readonly ClientOptions _ablyOptions;
        private readonly ILoggerFactory _loggerFactory;
        private readonly ConnectionPerChannelScalingHandler<T> _scalingHandler;
        /// <summary>
        /// Keyed by the Ably connection id that is current when a client reports Connected;
        /// RemoveMonitor looks entries up by the same id.
        /// </summary>
        private readonly ConcurrentDictionary<string, AblyAckQueueGuardian> _ackQueueMonitors;
        private readonly IAuthCallbackFactory _authCallbackFactory;
        private readonly ILoggerSink _loggerSink;
        /// <summary>
        /// Optional; handed unchanged to every connection created, so null means no publish results
        /// are reported.
        /// </summary>
        private readonly Channel<MessagePublishFinished> _notificationChannel;

        /// <summary>
        /// IdleCheckLoopPeriod must be positive, because System.Timers.Timer rejects a zero or
        /// negative interval and the constructor would then throw.
        /// </summary>
        public ConnectionPerChannelPublisher(
            ILogger<ConnectionPerChannelPublisher<T>> logger,
            ILoggerFactory loggerFactory,
            IOptions<ClientOptions> ablyOptions,
            IOptions<ConnectionPerChannelPublisherOptions> publisherOptions,
            ConnectionPerChannelScalingHandler<T> scalingHandler,
            IAuthCallbackFactory authCallbackFactory = null,
            ILoggerSink loggerSink = null,
            Channel<MessagePublishFinished> notificationChannel = null)
        {
            _logger = logger;
            _loggerFactory = loggerFactory;
            _options = publisherOptions.Value;
            _scalingHandler = scalingHandler;

            _ablyOptions = ablyOptions.Value;
            _authCallbackFactory = authCallbackFactory;
            _loggerSink = loggerSink;
            _notificationChannel = notificationChannel;
            _ackQueueMonitors = new ConcurrentDictionary<string, AblyAckQueueGuardian>();

            // start the idle check loop
            var timer = new Timer(_options.IdleCheckLoopPeriod.TotalMilliseconds);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so ScaleDown can run at
            // the same time as PublishAsync.
            timer.Elapsed += Elapsed;
            timer.Start();

            // The gauge is read lazily at each metrics collection, so it reports the pool size at
            // that moment rather than at construction.
            Static.Meter.CreateObservableGauge("ably_connection_pool_size", () => _scalingHandler.Connections.Count);
        }

        /// <summary>
        /// Exceptions from ScaleDown are caught and logged, so a failing tick does not escape the
        /// timer callback.
        /// </summary>
        private void Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                _scalingHandler.ScaleDown();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, exception.Message);
            }
        }

        /// <summary>
        /// The trace activity is stored on the message before it is queued, so the code that later
        /// sends it can continue the same trace.
        /// </summary>
        public async Task PublishAsync(Message<T> message)
        {
            // Create a new trace for this published message.
            var activity = Static.ActivitySource.Trace($"{nameof(ConnectionPerChannelPublisher<T>)}.{nameof(PublishAsync)}", message, ActivityKind.Producer);
            activity?.AddEvent(new ActivityEvent("Enqueued"));
            message.Activity = activity;

            // An existing connection means the channel's queue already exists, so the message is
            // only enqueued and the channel's activity time refreshed.
            if (_scalingHandler.Connections.TryGetValue(message.Channel, out var conn))
            {
                await _scalingHandler.Channels[message.Channel].Writer.WriteAsync(message);
                _scalingHandler.LastActivity[message.Channel] = DateTime.UtcNow;
                return;
            }

            // CreateConnection is passed as a method group, and the handler decides when it is
            // invoked.
            _scalingHandler.CreateConnection(message.Channel, message.ClientId, CreateConnection);
            await _scalingHandler.Channels[message.Channel].Writer.WriteAsync(message);
            _scalingHandler.LastActivity[message.Channel] = DateTime.UtcNow;
        }

        /// <summary>
        /// Builds an unstarted connection for one channel; StartAsync runs only after the realtime
        /// client raises Connected.
        /// </summary>
        internal ConnectionPerChannelConnection<T> CreateConnection(Channel<Message<T>> channel, string channelName, string clientId)
        {
            // A channel gets token auth only when a callback factory is registered and returns a
            // callback for that name; otherwise the client authenticates with the configured key
            // alone.
            var callbackPerChannel = _authCallbackFactory?.GetCallback(channelName);
            var useTokenAuth = callbackPerChannel != null;

            var customTransportFactory = new CustomTransportFactory();

            // Each connection gets its own ClientOptions built from the shared one, so a later
            // connection cannot overwrite the values an earlier one uses.
            var ablyOptions = new ClientOptions
            {
                AutoConnect = _ablyOptions.AutoConnect,
                QueueMessages = _ablyOptions.QueueMessages,
                LogLevel = _ablyOptions.LogLevel,
                TransportParams = _ablyOptions.TransportParams,
                Environment = _ablyOptions.Environment
            };
            ablyOptions.Key = _options.Key;
            ablyOptions.TransportFactory = customTransportFactory;
            ablyOptions.AuthCallback = useTokenAuth ? async tokenParams => await callbackPerChannel.GetTokenAsync(tokenParams) : null;
            ablyOptions.UseTokenAuth = useTokenAuth;
            // The message's ClientId takes precedence; the publisher-wide ClientId is used only
            // when the message's value is null.
            ablyOptions.ClientId = clientId ?? _options.ClientId;
            ablyOptions.LogHandler = _loggerSink;

            var realtimeClient = new AblyRealtime(ablyOptions);

            // create a new queue monitor instance for monitoring acks for communicating FAILED eventually
            var ackQueueMonitor = new AblyAckQueueGuardian(
                _loggerFactory.CreateLogger<AblyAckQueueGuardian>(),
                realtime: realtimeClient,
                customTransportFactory,
                _options.AckMessagesThreshold);

            // create new connection
            var connection = new ConnectionPerChannelConnection<T>(
                realtimeClient,
                _loggerFactory.CreateLogger<ConnectionPerChannelConnection<T>>(),
                channel,
                _options,
                _notificationChannel);

            // Connect is called before the handlers below are attached.
            realtimeClient.Connect();
            // On each Connected event a monitor is added and StartAsync is queued; TryAdd keeps
            // the earlier monitor if that connection id is already present.
            realtimeClient.Connection.On(ConnectionEvent.Connected, x =>
            {
                _logger.LogInformation("Ably realtime client has connected with Id " + realtimeClient.Connection?.Id);
                AddMonitor(realtimeClient, ackQueueMonitor);
                return Task.Run(async () =>
                {
                    await connection.StartAsync();
                });
            });

            // A failed client has its monitor removed and disposed before the client itself is
            // disposed.
            realtimeClient.Connection.On(ConnectionEvent.Failed, (x) =>
            {
                RemoveMonitor(realtimeClient);
                realtimeClient.Dispose();
            });

            realtimeClient.Connection.On(ConnectionEvent.Closing, (x) =>
            {
                RemoveMonitor(realtimeClient);
                realtimeClient.Dispose();
            });

            // Every state change is forwarded, tagged with the channel name; TryWrite never waits,
            // so a full or closed writer drops the notification.
            realtimeClient.Connection.On((state) =>
            {
                _options.ConnectionStateChangedNotificationChannel?.TryWrite(new ConnectionStateChangedInfo(channelName, state));
            });

            return connection;
        }

        private void AddMonitor(AblyRealtime realtimeClient, AblyAckQueueGuardian ackQueueMonitor)
        {
            _ackQueueMonitors.TryAdd(realtimeClient.Connection.Id, ackQueueMonitor);
        }

        private void RemoveMonitor(AblyRealtime realtimeClient)
        {
            if (_ackQueueMonitors.TryRemove(realtimeClient.Connection.Id, out var ackQueueMonitor))
            {
                ackQueueMonitor.Dispose();
            }
        }

        /// <summary>
        /// Each pooled connection is disposed and the map is then cleared; an empty pool returns
        /// straight away.
        /// </summary>
        private void StopConnection()
        {
            if (!_scalingHandler.Connections.Any())
            {
                return;
            }

            foreach (var conn in _scalingHandler.Connections)
            {
                conn.Value.Dispose();
            }

            _scalingHandler.Connections.Clear();
        }

        public void Dispose()
        {
            StopConnection();
        }
    }
}
