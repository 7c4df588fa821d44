/*
 * Publishes gauges to the StatsD client at once when their trend turns, and periodically while
 * they keep moving. Each key holds a GaugeWrapper that remembers the last value and the sign of
 * its last change. PublishGauge sends immediately only when that sign differs from the previous
 * one. A background task, launched by Start, resends each aggregation period the latest value of
 * every gauge whose last change was non-zero. Dispose cancels the task and disposes the client.
 */
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.LiveStats.Instrumentation.StatsD.Clients;
using QuadeTra.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Publishers
{
    internal sealed class AggregatingStatsDGaugePublisher : IGaugePublisher, IDisposable
    {
        private readonly IStatsDClient statsDClient;
        private readonly TimeSpan aggregationPeriod;
        private readonly ConcurrentDictionary<string, GaugeWrapper> aggregatedGauges;
        private readonly CancellationTokenSource cancellationTokenSource;
        private readonly CancellationToken cancellationToken;
        private static readonly ILogger Logger = LoggerManager.GetLogger<AggregatingStatsDGaugePublisher>();

        internal Task AggregatorTask;

        public AggregatingStatsDGaugePublisher(IStatsDClient statsDClient, TimeSpan aggregationPeriod)
        {
            this.statsDClient = statsDClient;
            this.aggregationPeriod = aggregationPeriod;
            this.aggregatedGauges = new ConcurrentDictionary<string, GaugeWrapper>();
            this.cancellationTokenSource = new CancellationTokenSource();
            this.cancellationToken = this.cancellationTokenSource.Token;
        }

        public void PublishGauge(string gaugeKey, double value, MetricContext metricContext = null)
        {
            // For an existing key the factory's value is ignored. For a new key, SetGaugeValue
            // sees a change of 0 against the initial -2, so the value is sent.
            GaugeWrapper gaugeWrapper = this.aggregatedGauges.GetOrAdd(gaugeKey, s => new  GaugeWrapper(value));

            // Example: 5 on a new key is sent; 7 (rising) is sent; 9 (still rising) waits for the
            // periodic pass; 9 again (flat) is sent.
            if (gaugeWrapper.SetGaugeValue(value))
            {
                string fullMetricCommand = StatsDUtils.GetGaugeCommand(gaugeKey, value);
                statsDClient.SendToStatsD(fullMetricCommand);
            }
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
                Logger.Error(error, $"Error disposing {nameof(AggregatingStatsDGaugePublisher)}");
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

            AggregatorTask = Task.Factory.StartNew(
                this.AggregateGauges,
                this.cancellationToken,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Current);
        }

        private void AggregateGauges()
        {
            while (!this.cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // iterate over each Gauge and send value
                    foreach (KeyValuePair<string, GaugeWrapper> kvp in this.aggregatedGauges.ToList())
                    {
                        double value;

                        // True while the last change was up or down; a gauge whose last update was
                        // flat was already sent by PublishGauge and is skipped. Direction is not
                        // reset here, so a gauge that keeps rising is resent every period.
                        if (kvp.Value.GetGaugeValue(out value))
                        {
                            string fullMetricCommand = StatsDUtils.GetGaugeCommand(kvp.Key, value);
                            this.statsDClient.SendToStatsD(fullMetricCommand);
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

                // Returns early when the token is cancelled.
                this.cancellationToken.WaitHandle.WaitOne(aggregationPeriod);
            }
        }

        /// <summary>
        /// One lock guards value and direction, so each comparison and update happens as a unit.
        /// </summary>
        private class GaugeWrapper
        {
            private int direction;
            private double value;
            private readonly object sync = new object();

            public GaugeWrapper(double initialValue)
            {
                lock (this.sync)
                {
                    // -2 lies outside Math.Sign's results of -1, 0 and 1, so the first
                    // SetGaugeValue always reports a change.
                    this.direction = -2;
                    this.value = initialValue;
                }
            }

            public bool GetGaugeValue(out double outValue)
            {
                lock (this.sync)
                {
                    outValue = this.value;

                    return this.direction != 0;
                }
            }

            public bool SetGaugeValue(double newValue)
            {
                lock (this.sync)
                {
                    // Math.Sign throws ArithmeticException for NaN, so a NaN value reaches
                    // PublishGauge's caller as that exception.
                    int newDirection = Math.Sign(newValue - this.value);
                    bool queueMetric = this.direction != newDirection;

                    this.value = newValue;
                    this.direction = newDirection;

                    return queueMetric;
                }
            }
        }
    }
}
