/*
 * A hash set that several threads can share, guarded by one reader-writer lock. Count and Contains
 * take the read lock, while Add, Remove and Clear take the write lock. Enumeration copies the
 * items into an array under the read lock, so callers loop over a snapshot that later changes do
 * not touch. Dispose releases the lock, and any call after it fails when it tries to enter the
 * disposed lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal class ConcurrentSet<T> : IEnumerable<T>, IEnumerable, IDisposable
    {
        private readonly HashSet<T> internalSet;

        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock enter it again instead of
        /// getting a LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim setLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public ConcurrentSet()
        {
            internalSet = new HashSet<T>();
        }

        public ConcurrentSet(IEnumerable<T> collection)
        {
            internalSet = new HashSet<T>(collection);
        }

        public ConcurrentSet(IEqualityComparer<T> comparer)
        {
            internalSet = new HashSet<T>(comparer);
        }

        /// <summary>
        /// The comparer decides equality, so items from the collection that it treats as equal
        /// collapse into one entry.
        /// </summary>
        public ConcurrentSet(IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            internalSet = new HashSet<T>(collection, comparer);
        }

        public int Count
        {
            get
            {
                setLock.EnterReadLock();
                try
                {
                    return internalSet.Count;
                }
                finally
                {
                    setLock.ExitReadLock();
                }
            }
        }

        public bool Contains(T item)
        {
            setLock.EnterReadLock();
            try
            {
                return internalSet.Contains(item);
            }
            finally
            {
                setLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns false and leaves the set unchanged when an equal item is already present.
        /// </summary>
        public bool Add(T item)
        {
            setLock.EnterWriteLock();
            try
            {
                return internalSet.Add(item);
            }
            finally
            {
                setLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns false when no equal item is present.
        /// </summary>
        public bool Remove(T item)
        {
            setLock.EnterWriteLock();
            try
            {
                return internalSet.Remove(item);
            }
            finally
            {
                setLock.ExitWriteLock();
            }
        }

        public void Clear()
        {
            setLock.EnterWriteLock();
            try
            {
                internalSet.Clear();
            }
            finally
            {
                setLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// The array copy means the lock is held only while copying, and callers may change the set
        /// inside a foreach without the HashSet version check throwing. For example, removing one
        /// item while enumerating a three-item set still yields all three.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            setLock.EnterReadLock();
            try
            {
                var items = new T[internalSet.Count];
                internalSet.CopyTo(items, 0);
                return items.AsEnumerable().GetEnumerator();
            }
            finally
            {
                setLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Builds the same kind of snapshot for non-generic callers.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            setLock.EnterReadLock();
            try
            {
                var items = new T[internalSet.Count];
                internalSet.CopyTo(items, 0);
                return items.GetEnumerator();
            }
            finally
            {
                setLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Only the lock holds an unmanaged resource, and the HashSet is left as it is.
        /// </summary>
        public void Dispose()
        {
            setLock.Dispose();
        }
    }
}
