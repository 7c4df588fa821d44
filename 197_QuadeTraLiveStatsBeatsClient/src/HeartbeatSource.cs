/*
 * Keeps one background heartbeat loop per fixture ID and sends a Heartbeat for it through
 * IHeartbeatClient every Period until it is stopped or the source is disposed. StartPulse and
 * StopPulseAsync add and remove FixturePulse entries in a concurrent dictionary keyed by fixture
 * ID. Each FixturePulse runs the shared Pulse loop on the thread pool under its own cancellation
 * source. Dispose blocks further calls, empties the dictionary and stops the remaining loops
 * within StopTimeout.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Beats.DataContracts;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// The <see cref="IHeartbeatSource"/> implementation
    /// that just one-way sends the data to the Heartbeat API.
    /// </summary>
    [DebuggerDisplay("{NodeType}/{Id}")]
    public class HeartbeatSource : IHeartbeatSource, IDisposable
    {
        private readonly IHeartbeatClient heartbeatClient;
        private readonly ILogger<HeartbeatSource> logger;
        /// <summary>
        /// Only running pulses are held here. Whether a key is present decides whether StartPulse
        /// does nothing and whether StopPulseAsync has anything to stop.
        /// </summary>
        private readonly ConcurrentDictionary<string, FixturePulse> beatingFixtures;
        private readonly HeartbeatSourceOptions options;
        private volatile bool isDisposed;

        /// <inheritdoc/>
        public NodeType NodeType => this.options.NodeType.GetValueOrDefault();

        /// <inheritdoc/>
        public string Id => this.options.SourceId;

        /// <inheritdoc/>
        public TimeSpan Period => this.options.Period;

        /// <inheritdoc/>
        public TimeSpan Expiration => this.options.Expiration;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatSource"/> class.
        /// </summary>
        /// <param name="heartbeatClient">Heartbeat API client.</param>
        /// <param name="options">Configuration options.</param>
        /// <param name="logger">Logger.</param>
        public HeartbeatSource(
            IHeartbeatClient heartbeatClient,
            IOptions<HeartbeatSourceOptions> options,
            ILogger<HeartbeatSource> logger)
        {
            this.heartbeatClient = heartbeatClient ?? throw new ArgumentNullException(nameof(heartbeatClient));
            this.options = options?.Value ?? throw new ArgumentNullException(nameof(options));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

            // These checks reject missing or non-positive settings regardless of any
            // IValidateOptions registration; range checks are done in
            // HeartbeatSourceOptionsValidator.
            if (!this.options.NodeType.HasValue)
            {
                throw new ArgumentException("Node Type is not provided.", nameof(options));
            }

            if (this.options.Period <= TimeSpan.Zero)
            {
                throw new ArgumentException("Invalid heartbeat period specified.", nameof(options));
            }

            if (this.options.Expiration <= TimeSpan.Zero)
            {
                throw new ArgumentException("Invalid heartbeat expiration specified.", nameof(options));
            }

            if (this.options.StopTimeout <= TimeSpan.Zero)
            {
                throw new ArgumentException("Invalid heartbeat stop timeout specified.", nameof(options));
            }

            this.beatingFixtures = new ConcurrentDictionary<string, FixturePulse>();
            this.logger.LogDebug("Source {NodeType}/{Id} initialized", this.NodeType, this.Id);
        }

        /// <inheritdoc/>
        public void StartPulse(string fixtureId)
        {
            this.CheckDisposed();
            // A new FixturePulse is built on every call. If TryAdd finds the key already present,
            // the new object is dropped without starting, and the pulse already registered keeps
            // running.
            var item = new FixturePulse(fixtureId, options.StopTimeout);
            if (this.beatingFixtures.TryAdd(fixtureId, item))
            {
                this.logger.LogDebug("Starting pulse for fixture {FixtureId}", fixtureId);
                item.Start(this.Pulse);
            }
            else
            {
                this.logger.LogDebug("Pulse is already active for fixture {FixtureId}", fixtureId);
            }
        }

        /// <inheritdoc/>
        public async Task StopPulseAsync(string fixtureId)
        {
            this.CheckDisposed();
            // Because the entry is removed before it is stopped, a StartPulse for the same ID
            // during the stop can register and start a new loop straight away.
            if (this.beatingFixtures.TryRemove(fixtureId, out FixturePulse item))
            {
                this.logger.LogDebug("Stopping pulse for fixture {FixtureId}", fixtureId);
                await item.StopAsync();
            }
            else
            {
                this.logger.LogDebug("Trying to stop pulse for inactive fixture {FixtureId}", fixtureId);
            }
        }

        private async Task Pulse(string fixtureId, CancellationToken cancellationToken)
        {
            // One Heartbeat instance is reused for the whole loop; only Timestamp changes, and it
            // is set just before each send.
            var beat = new Heartbeat
            {
                FixtureId = fixtureId,
                NodeType = this.NodeType,
                SourceId = this.Id,
                Expiration = options.Expiration,
            };

            while (!cancellationToken.IsCancellationRequested)
            {
                beat.Timestamp = DateTimeOffset.UtcNow;
                try
                {
                    // A failed send is logged and the loop carries on, so errors from the API do
                    // not end the pulse. Cancellation during a send arrives wrapped by the client
                    // and is also just logged.
                    await heartbeatClient.SendHeartbeatAsync(beat, cancellationToken);
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Failed to send  heartbeat: {@Heartbeat}", beat);
                }

                // This delay is what ends the loop on cancellation. It throws
                // OperationCanceledException, so the task ends as cancelled instead of leaving
                // through the while condition.
                await Task.Delay(options.Period, cancellationToken);
            }
        }

        private void CheckDisposed()
        {
            if (this.isDisposed)
            {
                throw new ObjectDisposedException($"{nameof(HeartbeatSource)}:{this.NodeType}/{this.Id}");
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }

            logger.LogDebug("Disposing source {NodeType}/{Id}", this.NodeType, this.Id);
            this.isDisposed = true;
            var items = this.beatingFixtures.Values.ToArray();
            this.beatingFixtures.Clear();
            if (items.Length == 0)
            {
                return;
            }

            logger.LogDebug("Waiting for running pulses of {NodeType}/{Id} to stop gracefully", this.NodeType, this.Id);
            // Each pulse is stopped on its own thread-pool task, so the pulses stop in parallel,
            // and the overall wait is bounded by StopTimeout. For example, with StopTimeout 5s and
            // three stuck sends, Dispose returns after about 5s, not 15s.
            Task.WaitAll(Array.ConvertAll(items, item => Task.Run(item.Dispose)), options.StopTimeout);
        }

        /// <summary>
        /// Owns the task and cancellation source of one fixture's loop. syncRoot, together with
        /// hasStarted and hasStopped, lets Start and StopAsync each take effect at most once.
        /// </summary>
        private sealed class FixturePulse : IDisposable
        {
            private readonly string fixtureId;
            private readonly TimeSpan stopTimeout;
            private readonly object syncRoot;
            private bool hasStarted;
            private bool hasStopped;
            private CancellationTokenSource cancellationTokenSource;
            private Task task;

            public FixturePulse(string fixtureId, TimeSpan stopTimeout)
            {
                this.syncRoot = new object();
                this.fixtureId = fixtureId;
                this.stopTimeout = stopTimeout;
            }

            public void Start(Func<string, CancellationToken, Task> pulse)
            {
                lock (this.syncRoot)
                {
                    if (this.hasStarted)
                    {
                        return;
                    }

                    var cts = new CancellationTokenSource();
                    var token = cts.Token;
                    this.task = Task.Run(async () => await pulse(this.fixtureId, token), token);

                    this.cancellationTokenSource = cts;

                    this.hasStarted = true;
                }
            }

            public async Task StopAsync()
            {
                lock (this.syncRoot)
                {
                    if (this.hasStopped)
                    {
                        return;
                    }

                    this.hasStopped = true;
                    // A pulse stopped before it ever started is also marked as started, so a later
                    // Start call does nothing and the object stays inert.
                    if (!this.hasStarted)
                    {
                        this.hasStarted = true;
                        return;
                    }

                    // Cancel runs under the lock, but the wait below happens outside it, so Start
                    // and StopAsync callers are not held for up to stopTimeout.
                    this.cancellationTokenSource.Cancel();
                }

                try
                {
                    // Waits for whichever comes first: the loop finishing or stopTimeout passing.
                    await Task.WhenAny(this.task, Task.Delay(stopTimeout));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // A task still running after the timeout is left undisposed. The cancellation
                    // source is disposed either way, and only after Cancel has been called on it.
                    if (this.task.IsCompleted)
                    {
                        this.task.Dispose();
                    }

                    this.cancellationTokenSource.Dispose();
                }
            }

            public void Dispose()
            {
                // Blocking path used by HeartbeatSource.Dispose; it waits at most stopTimeout for
                // StopAsync.
                this.StopAsync().Wait(this.stopTimeout);
            }
        }
    }
}
