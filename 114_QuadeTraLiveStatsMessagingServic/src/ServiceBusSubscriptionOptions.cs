/*
 * Immutable set of per-subscription queue settings, passed to the listener's Subscribe methods.
 * Each With method copies all seven values into a new instance and replaces only one, so a shared
 * preset is never changed by a caller. For example, Default.WithThreads(4) returns a new object
 * with four threads, while Default still has one. The constructor is private, so instances come
 * only from the static presets and With chains built on them. The presets differ in expiry times,
 * in the purge and recreate flags, and in whether the queue is deleted on unsubscribe.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class ServiceBusSubscriptionOptions
    {
        /// <summary>
        /// Stores all seven values exactly as given, with no range checks, so a thread count of
        /// zero or less passes through unchanged.
        /// </summary>
        private ServiceBusSubscriptionOptions(int numberOfThreads,
                                              TimeSpan? messageExpiryTime,
                                              TimeSpan? queueExpiryTime,
                                              bool alwaysPurgeOnStart,
                                              bool canDeleteAndRecreateQueueOnStart,
                                              ushort prefetchLimit,
                                              bool deleteQueueOnUnsubscribe)
        {
            NumberOfThreads = numberOfThreads;
            MessageExpiryTime = messageExpiryTime;
            QueueExpiryTime = queueExpiryTime;
            AlwaysPurgeOnStart = alwaysPurgeOnStart;
            CanDeleteAndRecreateQueueOnStart = canDeleteAndRecreateQueueOnStart;
            PrefetchLimit = prefetchLimit;
            DeleteQueueOnUnsubscribe = deleteQueueOnUnsubscribe;
        }

        public int NumberOfThreads { get; }

        /// <summary>
        /// Null means no message expiry is set. Persistent is the only preset that leaves both
        /// expiry values null.
        /// </summary>
        public TimeSpan? MessageExpiryTime { get; }

        public TimeSpan? QueueExpiryTime { get; }

        public bool AlwaysPurgeOnStart { get; }

        public bool CanDeleteAndRecreateQueueOnStart { get; }

        /// <summary>
        /// This is an unsigned 16-bit value, so it ranges from 0 to 65535. Every preset uses 1.
        /// </summary>
        public ushort PrefetchLimit { get; }

        public bool DeleteQueueOnUnsubscribe { get; }

        /// <summary>
        /// The default argument means WithAlwaysPurgeOnStart() turns purging on, and passing false
        /// turns it off. Either way the result is a new copy.
        /// </summary>
        public ServiceBusSubscriptionOptions WithAlwaysPurgeOnStart(bool value = true)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     MessageExpiryTime,
                                                     QueueExpiryTime,
                                                     alwaysPurgeOnStart: value,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     PrefetchLimit,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// Returns a copy with only NumberOfThreads replaced. The instance it is called on does not
        /// change, so the caller must use the returned object.
        /// </summary>
        public ServiceBusSubscriptionOptions WithThreads(int value)
        {
            return new ServiceBusSubscriptionOptions(numberOfThreads: value,
                                                     MessageExpiryTime,
                                                     QueueExpiryTime,
                                                     AlwaysPurgeOnStart,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     PrefetchLimit,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// Replaces only the prefetch limit. All other settings are copied from the current
        /// instance.
        /// </summary>
        public ServiceBusSubscriptionOptions WithPrefetchLimit(ushort value)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     MessageExpiryTime,
                                                     QueueExpiryTime,
                                                     AlwaysPurgeOnStart,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     prefetchLimit: value,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// The parameter is a non-nullable TimeSpan, so this can set a queue expiry but never clear
        /// it back to null. To get no expiry, start from Persistent.
        /// </summary>
        public ServiceBusSubscriptionOptions WithQueueExpiry(TimeSpan value)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     MessageExpiryTime,
                                                     queueExpiryTime: value,
                                                     AlwaysPurgeOnStart,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     PrefetchLimit,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// Like WithQueueExpiry, this can only set a message expiry, never remove one. A chain that
        /// needs null message expiry must start from Persistent.
        /// </summary>
        public ServiceBusSubscriptionOptions WithMessageExpiry(TimeSpan value)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     messageExpiryTime: value,
                                                     QueueExpiryTime,
                                                     AlwaysPurgeOnStart,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     PrefetchLimit,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// A call with no argument allows deleting and recreating the queue on start. Passing false
        /// returns a copy that forbids it.
        /// </summary>
        public ServiceBusSubscriptionOptions WithCanDeleteAndRecreateQueueOnStart(bool value = true)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     MessageExpiryTime,
                                                     QueueExpiryTime,
                                                     AlwaysPurgeOnStart,
                                                     canDeleteAndRecreateQueueOnStart: value,
                                                     PrefetchLimit,
                                                     DeleteQueueOnUnsubscribe);
        }

        /// <summary>
        /// A call with no argument makes unsubscribing delete the queue. Among the presets, only
        /// ShortLived and TestQueue already do this.
        /// </summary>
        public ServiceBusSubscriptionOptions WithDeleteQueueOnUnsubscribe(bool value = true)
        {
            return new ServiceBusSubscriptionOptions(NumberOfThreads,
                                                     MessageExpiryTime,
                                                     QueueExpiryTime,
                                                     AlwaysPurgeOnStart,
                                                     CanDeleteAndRecreateQueueOnStart,
                                                     PrefetchLimit,
                                                     deleteQueueOnUnsubscribe: value);
        }


        /// <summary>
        /// Baseline preset. Unlike ShortLived and TestQueue, it keeps the queue on unsubscribe.
        /// Unlike Persistent, it sets both expiries to ten minutes and allows recreating the queue
        /// on start.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions Default = new ServiceBusSubscriptionOptions(
            1,
            TimeSpan.FromMinutes(10),
            TimeSpan.FromMinutes(10),
            false,
            true,
            1,
            false);

        /// <summary>
        /// This is the same object reference as Default, not a copy, so the two compare equal by
        /// reference. Because instances are immutable, sharing the object cannot leak changes
        /// between them.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions DefaultRpc = Default;

        /// <summary>
        /// Purges on start. Its message expiry of sixty minutes is much longer than its queue
        /// expiry of ten seconds, the opposite of ShortLived, where the queue outlives its
        /// messages.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions ClearedOnStartup = new ServiceBusSubscriptionOptions(
            1,
            TimeSpan.FromMinutes(60),
            TimeSpan.FromSeconds(10),
            true,
            true,
            1,
            false);

        /// <summary>
        /// Messages expire after ten seconds and the queue after one minute, and the queue is
        /// deleted on unsubscribe.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions ShortLived = new ServiceBusSubscriptionOptions(
            numberOfThreads: 1,
            messageExpiryTime: TimeSpan.FromSeconds(10),
            queueExpiryTime: TimeSpan.FromMinutes(1),
            false,
            canDeleteAndRecreateQueueOnStart: true,
            prefetchLimit: 1,
            deleteQueueOnUnsubscribe: true);

        /// <summary>
        /// The only preset that forbids deleting and recreating the queue on start and sets neither
        /// expiry.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions Persistent = new ServiceBusSubscriptionOptions(
            1,
            null,
            null,
            false,
            false,
            1,
            false);

        /// <summary>
        /// The only preset that turns on purge on start, recreate on start and delete on
        /// unsubscribe together, with both expiries at ten seconds.
        /// </summary>
        public static readonly ServiceBusSubscriptionOptions TestQueue = new ServiceBusSubscriptionOptions(
            1,
            messageExpiryTime: TimeSpan.FromSeconds(10),
            queueExpiryTime: TimeSpan.FromSeconds(10),
            true,
            true,
            1,
            true);

    }
}
