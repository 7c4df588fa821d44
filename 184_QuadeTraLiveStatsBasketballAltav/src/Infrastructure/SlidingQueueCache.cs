/*
 * Remembers up to Capacity recent items in arrival order and uses Add to report whether an item is
 * new. Once the cache is full, adding a new item drops the oldest one. Every operation locks the
 * queue's SyncRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure
{
    public class SlidingQueueCache<T> where T : IEquatable<T>
    {
        private readonly Queue<T> queue;
        private T lastItem;

        public SlidingQueueCache(int capacity)
        {
            Guard.ArgumentGreaterThan(capacity, 0, nameof(capacity));
            queue = new Queue<T>(capacity);
            Capacity = capacity;
        }

        public int Capacity { get; }

        public bool Add(T item)
        {
            lock (((ICollection)queue).SyncRoot)
            {
                if (queue.Count > 0)
                {
                    if (lastItem.Equals(item) || queue.Contains(item))
                    {
                        return false;
                    }

                    // Eviction happens only for a new item: with capacity 3 holding A, B, C,
                    // adding D drops A, after which A is accepted again.
                    if (queue.Count == Capacity)
                    {
                        queue.Dequeue();
                    }
                }

                queue.Enqueue(item);
                lastItem = item;
                return true;
            }
        }

        public void Clear()
        {
            lock (((ICollection)queue).SyncRoot)
            {
                queue.Clear();
                lastItem = default(T);
            }
        }
    }
}
