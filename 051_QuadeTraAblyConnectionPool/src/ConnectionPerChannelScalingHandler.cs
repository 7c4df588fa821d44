/*
 * Keeps, per channel name, a connection, its in-memory message queue and the time it was last
 * requested. CreateConnection builds the queue and connection once per name through a
 * caller-supplied factory and refreshes the timestamp on every call. ScaleDown completes the
 * queues and disposes the connections whose timestamp is older than ShutdownAfter. Both methods
 * run their bodies under one single-slot semaphore, and each changes the three dictionaries
 * together while holding it.
 */
using System.Collections.Concurrent;
using System.Threading.Channels;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.Ably.ConnectionPool
{
    public class ConnectionPerChannelScalingHandler<T>
    {
        private readonly ILogger<ConnectionPerChannelScalingHandler<T>> _logger;
        private readonly ConnectionPerChannelPublisherOptions _options;
        /// <summary>
        /// One slot, so the bodies of ScaleDown and CreateConnection never overlap.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        public ConcurrentDictionary<string, ConnectionPerChannelConnection<T>> Connections { get; }
        public ConcurrentDictionary<string, Channel<Message<T>>> Channels { get; }
        /// <summary>
        /// UTC time of the latest CreateConnection call for each channel name.
        /// </summary>
        public ConcurrentDictionary<string, DateTime> LastActivity { get; }

        public ConnectionPerChannelScalingHandler(ILogger<ConnectionPerChannelScalingHandler<T>> logger, IOptions<ConnectionPerChannelPublisherOptions> options)
        {
            this._logger = logger;
            this._options = options.Value;
            this._semaphore = new SemaphoreSlim(1, 1);
            this.Connections = new();
            this.Channels = new();
            this.LastActivity = new();
        }

        internal void ScaleDown()
        {
            bool lockTaken = false;
            do
            {
                // A timed-out wait just loops again, so the call blocks until the lock is
                // obtained.
                lockTaken = this._semaphore.Wait(TimeSpan.FromMilliseconds(100));
                if (lockTaken)
                {
                    try
                    {
                        var now = DateTime.UtcNow;
                        // Picks entries whose timestamp plus ShutdownAfter lies before now: for
                        // example, stamp at 0 s, ShutdownAfter 300 s and now 301 s qualifies.
                        var idleKeys =
                                (from x in this.LastActivity
                                 where x.Value + this._options.ShutdownAfter < now
                                 select x).ToList();

                        // break leaves the do loop, and the finally still releases the semaphore.
                        if (idleKeys.Count == 0) break;

                        this._logger.LogInformation(
                            $"Scaling down - Connections: {this.LastActivity.Keys.Count}; Idle connections: {idleKeys.Count}");
                        foreach (var key in idleKeys)
                        {
                            // Completing the writer lets the connection's read loop end once its
                            // queue is drained.
                            this.Channels[key.Key].Writer.Complete();
                            this.Channels.TryRemove(key.Key, out _);
                            this.LastActivity.TryRemove(key.Key, out _);
                            if (this.Connections.TryRemove(key.Key, out var connection))
                            {
                                // Detaches the channel and closes the realtime client.
                                connection.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            this._semaphore.Release();
                        }
                    }
                }
            } while (!lockTaken);
        }

        internal void CreateConnection(string channelName, string clientId, Func<Channel<Message<T>>, string, string, ConnectionPerChannelConnection<T>> initFunc)
        {
            bool lockTaken = false;
            do
            {
                lockTaken = this._semaphore.Wait(TimeSpan.FromMilliseconds(100));
                if (lockTaken)
                {
                    try
                    {
                        // For an existing connection nothing is built, but the finally still
                        // refreshes LastActivity.
                        if (this.Connections.TryGetValue(channelName, out var publisher))
                            break;

                        // SingleReader and SingleWriter tell the channel that at most one reader
                        // and one writer use it at a time.
                        var options = new UnboundedChannelOptions()
                        {
                            AllowSynchronousContinuations = default,
                            SingleReader = true,
                            SingleWriter = true
                        };

                        var channel = System.Threading.Channels.Channel.CreateUnbounded<Message<T>>(options);
                        this.Channels.TryAdd(channelName, channel);

                        // The factory gets the new queue, the channel name and the client id, and
                        // runs while the lock is held.
                        publisher = initFunc(channel, channelName, clientId);
                        this.Connections.TryAdd(channelName, publisher);
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            // Set on every call, whether the connection is new or existing, so
                            // each request restarts that channel's idle timer.
                            this.LastActivity[channelName] = DateTime.UtcNow;
                            this._semaphore.Release();
                        }
                    }
                }
            } while (!lockTaken);
        }
    }
}
