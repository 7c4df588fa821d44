/*
 * Sums counter changes per key in memory and publishes each non-zero total to the StatsD client
 * once per aggregation period. Publish calls from any thread add into a shared boxed integer for
 * each key. A background task, launched by Start, takes a snapshot of the keys, swaps each total
 * for zero in one atomic step and sends what it took. Dispose cancels that task and disposes the
 * client.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;
using QuadeTra.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Publishers
{
    internal sealed class AggregatingStatsDCounterPublisher : ICounterPublisher, IDisposable
    {
        /// <summary>
        /// Keys are added on first use and never removed; the StrongBox gives each total a field
        /// that Interlocked can update by reference.
        /// </summary>
        private readonly ConcurrentDictionary<string, StrongBox<int>> aggregatedCounters;
        private readonly CancellationTokenSource cancellationTokenSource;
        private readonly CancellationToken cancellationToken;
        private readonly IStatsDClient statsDClient;
        private readonly TimeSpan aggregationPeriod;
        private static readonly ILogger Logger = LoggerManager.GetLogger<AggregatingStatsDCounterPublisher>();

        internal Task AggregatorTask;

        public AggregatingStatsDCounterPublisher(IStatsDClient statsDClient, TimeSpan aggregationPeriod)
        {
            this.aggregationPeriod = aggregationPeriod;
            this.statsDClient = statsDClient;
            this.aggregatedCounters = new ConcurrentDictionary<string, StrongBox<int>>();
            this.cancellationTokenSource = new CancellationTokenSource();
            this.cancellationToken = this.cancellationTokenSource.Token;
        }

        public void PublishIncrementCounter(string counterKey, int value = 1, MetricContext metricContext = null)
        {
            IncrementCounterStrongBox(counterKey, value);
        }

        /// <summary>
        /// Adds the value as given: the default -1 decrements, but passing 5 adds 5.
        /// </summary>
        public void PublishDecrementCounter(string counterKey, int value = -1, MetricContext metricContext = null)
        {
            IncrementCounterStrongBox(counterKey, value);
        }

        public void Dispose()
        {
            try
            {
                this.cancellationTokenSource.Cancel();
                this.cancellationTokenSource.Dispose();
                this.statsDClient.Dispose();
            }
            catch (Exception error)
            {
                Logger.Error(error, $"Error disposing {nameof(AggregatingStatsDCounterPublisher)}");
            }
        }

        public void Start()
        {
            if (this.AggregatorTask != null)
            { 
                throw new InvalidOperationException("Already started");
            }
            if (this.cancellationTokenSource.IsCancellationRequested)
            {
                throw new InvalidOperationException("Already stopped");
            }

            // Start throws if called twice or after cancellation; LongRunning suits a loop that
            // blocks between periods.
            this.AggregatorTask = Task.Factory.StartNew(
                this.AggregateCounters,
                cancellationToken,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Current);
        }

        private void AggregateCounters()
        {
            while (!this.cancellationToken.IsCancellationRequested)
            {
                try
                { 
                    // iterate over each Counter and send and reset
                    foreach (KeyValuePair<string, StrongBox<int>> kvp in this.aggregatedCounters.ToList())
                    {
                        // Reading and zeroing in one atomic step means an increment that races
                        // with the send lands in the next period. Example: +1, +1, +1 and -1 give
                        // 2, which is sent as key:2|c.
                        int counterValue = Interlocked.Exchange(ref kvp.Value.Value, 0);

                        // A key whose changes cancelled out, or that had none, sends nothing this
                        // period.
                        if (counterValue != 0)
                        {
                            string fullMetricCommand = StatsDUtils.GetCounterCommand(kvp.Key, counterValue);
                            statsDClient.SendToStatsD(fullMetricCommand);
                        }
                    }
                }
                // try not to throw
                catch { }

                // Skips the wait when Dispose arrived during the pass.
                if (this.cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Sleeps for one period, but returns early when the token is cancelled.
                this.cancellationToken.WaitHandle.WaitOne(this.aggregationPeriod);
            }
        }

        private void IncrementCounterStrongBox(string counterKey, int value)
        {
            // GetOrAdd may run the factory on several racing threads, but only one box is kept, so
            // every caller adds to the same total.
            StrongBox<int> counterValue = this.aggregatedCounters.GetOrAdd(
                counterKey,
                s => new StrongBox<int>(0));

            Interlocked.Add(ref counterValue.Value, value);
        }
    }
}
