using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Utils.Queueing
{
    /// <summary>
    /// Keeps one pending item per key, while a separate FIFO of keys fixes delivery order. A key is
    /// queued only when its item first enters the dictionary, so later items with the same key
    /// merge into the pending one instead of queueing again.
    /// </summary>
    public class BlockingConflatingQueue<TItem, TKey> : IBlockingConflatingQueue<TItem, TKey>, IDisposable
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<BlockingConflatingQueue<TItem, TKey>>();

        private readonly Func<TItem, bool> canDiscard;
        private readonly Func<TItem, TKey> getKey;
        private readonly Func<TItem, TItem, TItem> conflate;
        private readonly Dictionary<TKey, TItem> itemsByKey = new Dictionary<TKey, TItem>();
        private readonly object itemsLock = new object();
        private readonly int requeueOnDeliveryExceptionCount;
        private bool isDisposed;
        /// <summary>
        /// Holds keys, not items, so the item delivered is whatever the dictionary holds at take
        /// time, which is the latest conflated value.
        /// </summary>
        private BlockingCollection<QueueKey> keyQueue = new BlockingCollection<QueueKey>(new ConcurrentQueue<QueueKey>());
        private readonly string queueName;

        /// <summary>
        /// A mutable struct, so RetryCount++ changes only the local copy, and re-adding that copy
        /// is what carries the count forward.
        /// </summary>
        private struct QueueKey
        {
            public QueueKey(TKey key)
            {
                Key = key;
                // Stamped when the key enters the queue, so TimeOnQueue covers the whole wait
                // including later merges; a requeued retry keeps its first stamp.
                EnqueuedAt = DateTimeProvider.UtcNow;
                RetryCount = 0;
            }

            public TKey Key { get; }

            public DateTime EnqueuedAt { get; }

            public int RetryCount { get; set; }
        }

        /// <summary>
        /// Create a new instance of <see cref="BlockingConflatingQueue{TItem, TKey}"/>. This queue will de-dup items with the same keys.
        /// </summary>
        /// <param name="queueName">Name of the queue for logging.</param>
        /// <param name="canDiscard">Lambda expression to determine if an item can be placed on/taken off the queue.</param>
        /// <param name="getKey">Lambda expression to obtain the item key.</param>
        /// <param name="canReplace">Lambda expression to determine if an item can replace the existing item in the queue.</param>
        /// <param name="requeueOnDeliveryExceptionCount">The maximum number of times to requeue the item on exception of the callback passing to TryDequeueAndAct method.</param>
        public BlockingConflatingQueue(string queueName, Func<TItem, bool> canDiscard, Func<TItem, TKey> getKey, Func<TItem, TItem, bool> canReplace, int requeueOnDeliveryExceptionCount = 0)
        {
            this.queueName = queueName;
            this.canDiscard = canDiscard;
            this.getKey = getKey;
            this.requeueOnDeliveryExceptionCount = requeueOnDeliveryExceptionCount;
            // Adapts the bool form to a conflate function: true keeps the new item, false keeps
            // the existing one.
            this.conflate = (n, e) => canReplace(n, e) ? n : e;
        }

        /// <summary>
        /// Create a new instance of <see cref="BlockingConflatingQueue{TItem, TKey}"/>. This queue will de-dup items with the same keys.
        /// </summary>
        /// <param name="queueName">Name of the queue for logging.</param>
        /// <param name="canDiscard">Lambda expression to determine if an item can be placed on/taken off the queue.</param>
        /// <param name="getKey">Lambda expression to obtain the item key.</param>
        /// <param name="conflate">Lambda expression to determine whether to keep the existing item or use the new item in the queue.</param>
        /// <param name="requeueOnDeliveryExceptionCount">The maximum number of times to requeue the item on exception of the callback passing to TryDequeueAndAct method.</param>
        public BlockingConflatingQueue(string queueName, Func<TItem, bool> canDiscard, Func<TItem, TKey> getKey, Func<TItem, TItem, TItem> conflate, int requeueOnDeliveryExceptionCount = 0)
        {
            this.queueName = queueName;
            this.canDiscard = canDiscard;
            this.getKey = getKey;
            this.conflate = conflate;
            this.requeueOnDeliveryExceptionCount = requeueOnDeliveryExceptionCount;
        }

        /// <summary>
        /// Occurs when a message is posted to the queue is discarded.
        /// </summary>
        /// <remarks>
        /// This event doesn't fire very often, and it's called synchronously, so it's unlike to cause problems with a slow/deadlocked receiver.
        /// </remarks>
        public event ConflatingQueueEvent<TItem, TKey> OnMessageDiscarded;

        /// <summary>
        /// Occurs when a message is posted to the queue and ignored.
        /// </summary>
        /// <remarks>
        /// This event doesn't fire very often, and it's called synchronously, so it's unlike to cause problems with a slow/deadlocked receiver.
        /// </remarks>
        public event ConflatingQueueEvent<TItem, TKey> OnMessageIgnored;

        /// <summary>
        /// Occurs when a message replaces another message in the queue.
        /// </summary>
        public event ConflatingQueueReplaceEvent<TItem, TKey> OnMessageReplaced;

        /// <summary>
        /// Add the item to the queue.
        /// </summary>
        /// <param name="item">Item to add.</param>
        /// <remarks>
        /// If an item with the same key already exists, then the conflate func will be used
        /// to determine which item to keep.
        ///
        /// Items that can be discarded will simply not be added.
        /// Updated and Ignored are related to the conflate func.
        /// </remarks>
        public void Enqueue(TItem item)
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            TKey key = this.getKey(item);

            // Discarded items never touch the dictionary or the key queue; only the counter and
            // event fire.
            if (this.canDiscard(item))
            {
                RecordAndRaiseMessageDiscarded(item, key);
                return;
            }

            bool itemAdded;
            bool itemReplaced = false;
            TItem itemRemoved = default(TItem);

            lock (itemsLock)
            {
                if (this.itemsByKey.TryGetValue(key, out TItem existingItem))
                {
                    itemAdded = false;
                    TItem conflatedItem = this.conflate(item, existingItem);
                    // Uses object.Equals, so for value types a conflated item equal to the
                    // existing one counts as ignored, not replaced.
                    if (!Equals(conflatedItem, existingItem))
                    {
                        itemReplaced = true;
                        itemRemoved = existingItem;
                    }
                    this.itemsByKey[key] = conflatedItem;
                }
                else
                {
                    itemAdded = true;
                    this.itemsByKey[key] = item;
                }
            }

            // Events and metrics run outside the lock, so a slow handler does not block other
            // producers or consumers.
            if (itemAdded)
            {
                // Adding to the key queue happens after the lock is released; a consumer may take
                // the key only once the item is already in the dictionary.
                this.keyQueue.Add(new QueueKey(key));
                RecordMessageAdded();
            }
            else if (itemReplaced)
            {
                RaiseMessageReplaced(key, item, itemRemoved);
                RecordMessageUpdated();
            }
            else
            {
                RecordAndRaiseMessageIgnored(item, key);
            }
        }

        /// <summary>
        /// Attempt to pull an item off the queue and handle it with the callback.
        /// </summary>
        /// <param name="callback">Callback for handling the item.</param>
        /// <param name="waitTime">The amount of time to wait, until an item becomes available for removing.</param>
        /// <returns>Returns true if an item was successfully removed from the queue, otherwise false.</returns>
        /// <exception cref="ObjectDisposedException">When the queue has already been disposed.</exception>
        public bool TryDequeueAndAct(Action<TItem> callback, TimeSpan waitTime)
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            // Returns false on timeout; with an infinite waitTime this blocks until a key arrives.
            if (this.keyQueue.TryTake(out QueueKey dequeuedKey, waitTime) == false)
            {
                return false;
            }

            TimeSpan timeOnQueue = DateTimeProvider.UtcNow - dequeuedKey.EnqueuedAt;
            Instrument.Timing(this.queueName + ".TimeOnQueue", timeOnQueue, MetricContextBuilder.New().Add("Key", dequeuedKey.Key.ToString()).Build());

            bool retryItem = false;
            TItem item;

            lock (this.itemsLock)
            {
                // The item stays in the dictionary during the callback, so items enqueued
                // meanwhile merge with it rather than queueing a second key.
                if (this.itemsByKey.TryGetValue(dequeuedKey.Key, out item) == false)
                {
                    return false;
                }
            }

            try
            {
                RecordMessageRemoved();
                callback(item);
                return true;
            }
            catch (Exception ex)
            {
                // With retries enabled the exception is swallowed and true is returned even after
                // the retry limit; with zero retries it is logged and rethrown.
                if (this.requeueOnDeliveryExceptionCount > 0)
                {
                    // RetryCount starts at 0, so a limit of 3 allows three requeues: four
                    // deliveries in all before the item is dropped.
                    if (dequeuedKey.RetryCount < requeueOnDeliveryExceptionCount)
                    {
                        retryItem = true;
                    }
                    else
                    {
                        RecordExceptionCountExceeded();
                    }

                    return true;
                }

                RecordMessageException(dequeuedKey.Key, ex);
                throw;
            }
            finally
            {
                // Runs on success, on retry and on failure, and decides under the lock whether the
                // key stays.
                lock (this.itemsLock)
                {
                    if (this.itemsByKey.TryGetValue(dequeuedKey.Key, out TItem currentItem))
                    {
                        if (retryItem)
                        {
                            dequeuedKey.RetryCount++;
                            // Requeues the same key to the back of the queue; the dictionary
                            // entry, possibly updated meanwhile, is delivered next time.
                            this.keyQueue.Add(dequeuedKey);
                            RecordMessageRequeued(dequeuedKey.RetryCount);
                        }
                        else if (!currentItem.Equals(item) && !Equals(this.conflate(currentItem, item), item))
                        {
                            this.keyQueue.Add(new QueueKey(dequeuedKey.Key));
                            RecordMessageAdded();
                        }
                        else
                        {
                            // Removing the entry here is what lets the next Enqueue for this key
                            // queue a new key instead of merging.
                            this.itemsByKey.Remove(dequeuedKey.Key);
                        }
                    }
                }
            }
        }

        #region Dispose Pattern Implementation

        /// <summary>
        /// Dispose of the implicitly allocated resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Internal implementation of Dispose pattern callback.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Setting isDisposed makes later Enqueue and TryDequeueAndAct calls throw.
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;

            if (disposing)
            {
                // free managed resources explicitly
                this.OnMessageDiscarded = null;
                this.OnMessageIgnored = null;
                this.OnMessageReplaced = null;

                if (this.keyQueue != null)
                {
                    this.keyQueue.Dispose();
                    this.keyQueue = null;
                }
            }
        }

        #endregion

        private void RecordAndRaiseMessageDiscarded(TItem item, TKey key)
        {
            Instrument.IncrementCounter(this.queueName + ".Discarded");
            // Counts are read without the items lock, so the values passed to handlers are only
            // approximate.
            this.OnMessageDiscarded?.Invoke(item, key, this.keyQueue.Count, this.itemsByKey.Count);
        }

        private void RecordMessageAdded()
        {
            Instrument.Gauge(this.queueName + ".QueueLength", this.keyQueue.Count);
            Instrument.IncrementCounter(this.queueName + ".Added");
        }

        private void RaiseMessageReplaced(TKey key, TItem itemAdded, TItem itemRemoved)
        {
            this.OnMessageReplaced?.Invoke(key, itemAdded, itemRemoved);
        }

        private void RecordMessageUpdated()
        {
            Instrument.IncrementCounter(this.queueName + ".Updated");
        }

        private void RecordAndRaiseMessageIgnored(TItem item, TKey key)
        {
            Instrument.IncrementCounter(this.queueName + ".Ignored");
            this.OnMessageIgnored?.Invoke(item, key, this.keyQueue.Count, this.itemsByKey.Count);
        }

        private void RecordMessageRemoved()
        {
            Instrument.Gauge(this.queueName + ".QueueLength", this.keyQueue.Count);
            Instrument.IncrementCounter(this.queueName + ".Removed");
        }

        private void RecordMessageException(TKey key, Exception ex)
        {
            Instrument.IncrementCounter(this.queueName + ".Exception");
            Logger.Warn(ex, "Error raised during message delivery for key: {0}", key);
        }

        private void RecordMessageRequeued(int retryCount)
        {
            Instrument.Gauge(this.queueName + ".RetryCount", retryCount);
            Instrument.IncrementCounter(this.queueName + ".Requeued");
        }

        private void RecordExceptionCountExceeded()
        {
            Instrument.Gauge(this.queueName + ".RequeueOnDeliveryExceptionCount", this.requeueOnDeliveryExceptionCount);
            Instrument.IncrementCounter(this.queueName + ".ExceptionCountExceeded");
        }
    }
}
