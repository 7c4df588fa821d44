/*
 * Spreads actions over a fixed number of queues, each drained by its own long-running consumer
 * task. Actions with the same key always land on the same queue and run one after another in
 * queueing order; keys that hash to different queues may run in parallel. QueueAction hashes the
 * key to pick a queue and stamps the time of adding. Each consumer takes from its queue and
 * records timings, counters and queue depth through Instrument before running the action. Nothing
 * runs until StartConsumer is called, and queued actions wait until then.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Utils.Threading
{
    public sealed class ConsumerPool<TKey> : IDisposable where TKey : IEquatable<TKey>
    {
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create<ConsumerPool<TKey>>("-");

        private struct ActionEnvelope
        {
            public Action Action;
            public TKey Key;
            public DateTime ActionAddedUtc;
        }

        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(ConsumerPool<TKey>));
        private readonly int numberOfConsumerThreads;
        private readonly Task[] consumerTasks;
        private readonly BlockingCollection<ActionEnvelope>[] blockingCollections;
        /// <summary>
        /// Bounds each take, so a consumer rechecks isDisposing about once a second even when its
        /// queue is empty.
        /// </summary>
        private readonly TimeSpan timeout = TimeSpan.FromSeconds(1);
        private bool isDisposing;

        public ConsumerPool(int numberOfConsumerThreads)
        {
            this.numberOfConsumerThreads = numberOfConsumerThreads;
            blockingCollections = new BlockingCollection<ActionEnvelope>[numberOfConsumerThreads];
            for (int i = 0; i < numberOfConsumerThreads; i++)
            {
                blockingCollections[i] = new BlockingCollection<ActionEnvelope>();
            }
            consumerTasks = new Task[numberOfConsumerThreads];
        }

        public void StartConsumer()
        {
            for (int i = 0; i < numberOfConsumerThreads; i++)
            {
                int index = i;
                // Copying the loop variable gives each lambda its own queue number rather than the
                // final value of i.
                consumerTasks[i] = Task.Factory.StartNew(() => DequeueAndAct(index), TaskCreationOptions.LongRunning);
            }
        }

        private void DequeueAndAct(int index)
        {
            while (!isDisposing)
            {
                ActionEnvelope actionEnvelope = default(ActionEnvelope);
                bool gotEnvelope = false;
                try
                {
                    using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName("TimeToTake")))
                    {
                        using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName($"TimeToTake-Queue-{index}")))
                        {
                            gotEnvelope = blockingCollections[index].TryTake(out actionEnvelope, timeout);
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Info(ex, "Completed Adding for {0}.", index);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error while dequeuing from blocking key queue.");
                }

                // A failed or timed-out take leaves gotEnvelope false, and the loop simply goes
                // round again.
                if (gotEnvelope)
                {
                    // Time spent waiting in the queue, e.g. an action added at t and taken at t
                    // plus 1.3 s records 1.3 s.
                    var queueTime = DateTimeProvider.UtcNow - actionEnvelope.ActionAddedUtc;

                    Instrument.Timing(MetricNameGenerator.ReflectedName("TimeOnQueue"), queueTime);

                    Instrument.Timing(MetricNameGenerator.ReflectedName($"TimeOnQueue-Queue-{index}"), queueTime);

                    Instrument.IncrementCounter(MetricNameGenerator.ReflectedName("Dequeued"));
                    Instrument.IncrementCounter(MetricNameGenerator.ReflectedName($"Dequeued-Queue-{index}"));
                    Instrument.Gauge(MetricNameGenerator.ReflectedName($"QueueCount-{index}"), blockingCollections[index].Count);

                    try
                    {
                        using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName("TimeToExecute")))
                        {
                            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName($"TimeToExecute-Queue-{index}")))
                            {
                                actionEnvelope.Action();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with its key and does not stop the consumer.
                        Logger.Error(ex, "Unexpected error executing action for key: {0}.", actionEnvelope.Key);
                    }
                }
            }
        }

        public void QueueAction(Action action, TKey key)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                int index = GetIndex(key);
                var actionEnvelope = new ActionEnvelope { Action = action, Key = key, ActionAddedUtc = DateTimeProvider.UtcNow };
                blockingCollections[index].Add(actionEnvelope);
                Instrument.IncrementCounter(MetricNameGenerator.ReflectedName("Enqueued"));
                Instrument.IncrementCounter(MetricNameGenerator.ReflectedName($"Enqueued-Queue-{index}"));
                Instrument.Gauge(MetricNameGenerator.ReflectedName($"QueueCount-{index}"), blockingCollections[index].Count);
            }
        }

        private int GetIndex(TKey key)
        {
            // Widening to long keeps the doubling below from overflowing.
            var hashCode = (long)key.GetHashCode();

            // Folds positive hashes onto even numbers and negative ones onto odd numbers so the
            // value is never negative: 3 becomes 6 and -3 becomes 5, which with 4 threads pick
            // queues 2 and 1; int.MinValue becomes 4294967295, which fits in a long.
            if (hashCode > 0)
            {
                hashCode = 2 * hashCode;
            }
            else if (hashCode < 0)
            {
                hashCode = -(2 * hashCode + 1);
            }
            // For a positive thread count the remainder is 0 to numberOfConsumerThreads minus 1, a
            // valid queue index.
            return (int)(hashCode % numberOfConsumerThreads);
        }

        public void Dispose()
        {
            Logger.Info("Disposing ConsumerPool");
            // Set before the queues are completed, so each consumer stops after its current take
            // and any actions still queued are not run.
            isDisposing = true;
            foreach (var blockingCollection in blockingCollections)
            {
                blockingCollection.CompleteAdding();
            }

            // Waits at most 10 seconds in total for all consumers, then disposes the queues
            // anyway.
            if (!Task.WaitAll(consumerTasks, TimeSpan.FromSeconds(10)))
            {
                Logger.Warn("Timeout waiting for consumer tasks to complete.");
            }

            foreach (var blockingCollection in blockingCollections)
            {
                blockingCollection.Dispose();
            }
        }
    }
}
