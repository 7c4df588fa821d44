/*
 * Wraps an ILogger so that, for each key object and level, only a set number of messages pass
 * within a time window, and further calls in that window go to the disabled logger. Every call
 * goes through GetLogger, which first purges old entries. It then picks the wrapped logger or the
 * disabled one from a counter keyed by the key object's hash code and the level. ThrottledLogKey
 * builds a key from several values, and IThrottledLog is the interface callers use. The counters
 * sit in a concurrent dictionary, but the Entry objects in it are changed without locks.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;

namespace QuadeTra.Logging
{
    public class ThrottledLogger : IThrottledLog
    {
        /// <summary>
        /// One counter per hash code and level. ExpireCache removes an entry once its period start
        /// is older than expireItemsAfter.
        /// </summary>
        private readonly ConcurrentDictionary<EntryKey, Entry> throttledEntries =
            new ConcurrentDictionary<EntryKey, Entry>();

        /// <summary>
        /// Time of the last purge; ExpireCache scans at most once per cacheExpiryInterval.
        /// </summary>
        private DateTime lastExpiryExecuted = QuadeTra.DateProviders.DateTimeProvider.UtcNow;

        private readonly TimeSpan throttleLength;
        private readonly int throttleCount;
        private readonly bool throttleOff;
        private readonly ILogger logger;
        private readonly TimeSpan cacheExpiryInterval;
        private readonly TimeSpan expireItemsAfter;
        /// <summary>
        /// Read only when useThrottlingFilter is set, which only the first constructor does.
        /// </summary>
        private readonly int throttledMessagesHashCode;
        private readonly bool useThrottlingFilter;

        /// <summary>
        /// Throttles only keys whose hash code equals filterHashCode; every other key passes
        /// straight to the wrapped logger.
        /// </summary>
        public ThrottledLogger(
            ILogger logger,
            TimeSpan throttleLength,
            int throttleCount,
            int filterHashCode,
            TimeSpan? cacheExpiryInterval = null,
            TimeSpan? expireItemsAfter = null)
            : this(logger, throttleLength, throttleCount, cacheExpiryInterval, expireItemsAfter)
        {
            this.useThrottlingFilter = true;
            this.throttledMessagesHashCode = filterHashCode;
        }

        public ThrottledLogger(
            ILogger logger,
            TimeSpan throttleLength,
            int throttleCount,
            TimeSpan? cacheExpiryInterval = null,
            TimeSpan? expireItemsAfter = null)
        {
            this.logger = logger;
            // The window is capped at one day. The uncapped value is still used below for
            // the off check.
            this.throttleLength = throttleLength > TimeSpan.FromDays(1)
                ? TimeSpan.FromDays(1)
                : throttleLength;
            this.throttleCount = throttleCount;
            // By default the purge runs every 10 minutes and an entry lives twice the capped
            // window; a 5-minute window keeps entries 10 minutes after their period start.
            this.cacheExpiryInterval = cacheExpiryInterval ?? TimeSpan.FromMinutes(10);
            this.expireItemsAfter = expireItemsAfter ?? this.throttleLength + this.throttleLength;

            // A zero or negative window, or a count of zero, turns throttling off, so every call
            // goes to the wrapped logger. A negative count passes this check; entry.Count <
            // throttleCount is then never true, so after a key's first message every call for it
            // is dropped.
            if (throttleLength <= TimeSpan.Zero || throttleCount == 0)
            {
                this.throttleOff = true;
            }
        }

        [DebuggerStepThrough]
        public void Notice(object throttleKeyObject, Exception e, string format, params object[] args)
        {
            // A null key is never throttled, but the wrapped logger still applies its own level
            // check.
            var l = this.GetLogger(LogLevel.Notice, throttleKeyObject);
            l.Notice(e, format, args);
        }


        [DebuggerStepThrough]
        public void Debug(object throttleKeyObject, Exception e, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Debug, throttleKeyObject);
            l.Debug(e, format, args);
        }


        [DebuggerStepThrough]
        public void Info(object throttleKeyObject, Exception e, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Info, throttleKeyObject);
            l.Info(e, format, args);
        }

        [DebuggerStepThrough]
        public void Warn(object throttleKeyObject, Exception e, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Warn, throttleKeyObject);
            l.Warn(e, format, args);
        }

        [DebuggerStepThrough]
        public void Error(object throttleKeyObject, Exception e, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Error, throttleKeyObject);
            l.Error(e, format, args);
        }

        /// <summary>
        /// The overloads without an exception use the same selection and call the wrapped logger's
        /// matching method.
        /// </summary>
        [DebuggerStepThrough]
        public void Notice(object throttleKeyObject, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Notice, throttleKeyObject);
            l.Notice(format, args);
        }


        [DebuggerStepThrough]
        public void Debug(object throttleKeyObject, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Debug, throttleKeyObject);
            l.Debug(format, args);
        }


        [DebuggerStepThrough]
        public void Info(object throttleKeyObject, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Info, throttleKeyObject);
            l.Info(format, args);
        }

        [DebuggerStepThrough]
        public void Warn(object throttleKeyObject, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Warn, throttleKeyObject);
            l.Warn(format, args);
        }

        [DebuggerStepThrough]
        public void Error(object throttleKeyObject, string format, params object[] args)
        {
            var l = this.GetLogger(LogLevel.Error, throttleKeyObject);
            l.Error(format, args);
        }

        /// <summary>
        /// Runs at the start of every log call. Example: with a 10-minute interval and a 1-minute
        /// window (expireItemsAfter of 2 minutes), a call 11 minutes after the last purge removes
        /// every entry whose period started more than 2 minutes ago.
        /// </summary>
        public void ExpireCache()
        {
            if (lastExpiryExecuted + cacheExpiryInterval < QuadeTra.DateProviders.DateTimeProvider.UtcNow)
            {
                var expiryCriteria = QuadeTra.DateProviders.DateTimeProvider.UtcNow - expireItemsAfter;
                // The query runs over the live concurrent dictionary; ConcurrentDictionary's
                // enumerator does not throw when keys are removed during the loop.
                var keysToExpire = throttledEntries.Where(x => x.Value.PeriodStartDate < expiryCriteria)
                    .Select(x => x.Key);
                foreach (var keyToExpire in keysToExpire)
                {
                    throttledEntries.TryRemove(keyToExpire, out _);
                }

                // Set after the scan, so the next purge comes at least one interval after this one
                // ends.
                lastExpiryExecuted = QuadeTra.DateProviders.DateTimeProvider.UtcNow;
            }
        }

        /// <summary>
        /// Picks the wrapped logger or the disabled one. Trace with a 1-minute window and a count
        /// of 3: call 1 creates an entry with count 1 and passes; calls 2 and 3 see 1 and 2,
        /// increment and pass; call 4 sees 3, which is not below 3, increments to 4 and is dropped.
        /// Once the period start is more than a minute old, the next call resets the count to 0,
        /// increments it to 1 and passes.
        /// </summary>
        private ILogger GetLogger(LogLevel level, object throttleKeyObject)
        {
            try
            {
                ExpireCache();

                // ExpireCache has already run, so it scans even when throttling is off.
                if (this.throttleOff || throttleKeyObject == null)
                {
                    return this.logger;
                }

                // Only the hash code is stored, so different keys with equal hash codes share one
                // counter.
                var hashCode = throttleKeyObject.GetHashCode();
                if (this.useThrottlingFilter && hashCode != this.throttledMessagesHashCode)
                {
                    return this.logger;
                }

                // Each level counts separately; one key at Warn and at Error has two counters.
                var key = new EntryKey(hashCode, level);

                if (this.throttledEntries.TryGetValue(key, out var entry))
                {
                    // The window is fixed, not sliding: the count resets only when the whole
                    // window has passed since the period start.
                    if (entry.PeriodStartDate + this.throttleLength < QuadeTra.DateProviders.DateTimeProvider.UtcNow)
                    {
                        entry.ResetPeriod();
                    }

                    if (entry.Count < this.throttleCount)
                    {
                        entry.IncrementCount();
                        return logger;
                    }

                    // Dropped calls are still counted; the value only matters until the next
                    // reset.
                    entry.IncrementCount();

                    return DisabledLogger.Instance;
                }

                // The first message for this key is counted as 1 and passes. If another thread
                // added the key in the meantime, its entry is replaced by a fresh one.
                this.throttledEntries.AddOrUpdate(
                    key,
                    _ => new Entry(QuadeTra.DateProviders.DateTimeProvider.UtcNow, 1),
                    (_, __) => new Entry(QuadeTra.DateProviders.DateTimeProvider.UtcNow, 1));

                return this.logger;
            }
            catch (Exception ex)
            {
                // If choosing fails, the error goes to the wrapped logger and the message then
                // passes unthrottled.
                this.logger.Error(ex, "Error when attempting to throttle logging");
                return this.logger;
            }
        }

        /// <summary>
        /// Dictionary key whose equality and hash combine the key object's hash code with the
        /// level.
        /// </summary>
        internal struct EntryKey : IEquatable<EntryKey>
        {
            public int HashCode { get; }
            public LogLevel Level { get; }

            public EntryKey(int hashCode, LogLevel logLevel)
            {
                HashCode = hashCode;
                Level = logLevel;
            }

            public bool Equals(EntryKey other)
            {
                return HashCode == other.HashCode && Level == other.Level;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                return obj is EntryKey && Equals((EntryKey)obj);
            }

            public override int GetHashCode()
            {
                // Example: hash 2 at Warn (1) gives 2 * 397 = 794, and 794 ^ 1 = 795.
                return (HashCode * 397) ^ (int)Level;
            }

            public static bool operator ==(EntryKey left, EntryKey right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(EntryKey left, EntryKey right)
            {
                return !left.Equals(right);
            }
        }

        /// <summary>
        /// Mutable counter for one key, changed in place by GetLogger after the lookup.
        /// </summary>
        internal class Entry
        {
            public DateTime PeriodStartDate { get; private set; }
            public int Count { get; private set; }

            public Entry(DateTime periodStartDate, int count)
            {
                PeriodStartDate = periodStartDate;
                Count = count;
            }

            public void IncrementCount()
            {
                ++Count;
            }

            /// <summary>
            /// Starts a new window at the current time with a count of 0; GetLogger increments it
            /// right after, whether or not the message passes.
            /// </summary>
            public void ResetPeriod()
            {
                PeriodStartDate = QuadeTra.DateProviders.DateTimeProvider.UtcNow;
                Count = 0;
            }
        }
    }

    /// <summary>
    /// Key object whose hash combines the hashes of several values in order, so equal value lists
    /// share one counter in ThrottledLogger.
    /// </summary>
    public sealed class ThrottledLogKey
    {
        private readonly object[] objects;

        public ThrottledLogKey(params object[] objects)
        {
            this.objects = objects;
        }

        public override int GetHashCode()
        {
            if (objects != null)
            {
                unchecked
                {
                    var result = 17;
                    foreach (var o in objects)
                    {
                        // Order matters. With element hashes 5 and 7: 17 * 23 + 5 = 396, then 396
                        // * 23 + 7 = 9115; unchecked lets large values wrap instead of throwing.
                        result = (result * 23) + (o != null ? o.GetHashCode() : 0);
                    }

                    return result;
                }
            }

            // A null array hashes to 0, while an empty array hashes to 17.
            return 0;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ThrottledLogKey;
            if (other == null)
            {
                return false;
            }

            if (objects == null && other.objects == null)
            {
                return true;
            }

            if (objects == null || other.objects == null)
            {
                return false;
            }

            // Compares element by element with each element's Equals; ThrottledLogger compares
            // only hash codes and never calls this.
            return objects.SequenceEqual(other.objects);
        }
    }

    /// <summary>
    /// Contract for throttled logging. Every call takes a key object first, and ThrottledLogger
    /// never throttles a null key.
    /// </summary>
    public interface IThrottledLog
    {
        [DebuggerStepThrough]
        void Notice(object throttleKeyObject, Exception e, string format, params object[] args);

        [DebuggerStepThrough]
        void Debug(object throttleKeyObject, Exception e, string format, params object[] args);

        [DebuggerStepThrough]
        void Info(object throttleKeyObject, Exception e, string format, params object[] args);

        [DebuggerStepThrough]
        void Warn(object throttleKeyObject, Exception e, string format, params object[] args);

        [DebuggerStepThrough]
        void Error(object throttleKeyObject, Exception e, string format, params object[] args);

        [DebuggerStepThrough]
        void Notice(object throttleKeyObject, string format, params object[] args);

        [DebuggerStepThrough]
        void Debug(object throttleKeyObject, string format, params object[] args);

        [DebuggerStepThrough]
        void Info(object throttleKeyObject, string format, params object[] args);

        [DebuggerStepThrough]
        void Warn(object throttleKeyObject, string format, params object[] args);

        [DebuggerStepThrough]
        void Error(object throttleKeyObject, string format, params object[] args);
    }
}
