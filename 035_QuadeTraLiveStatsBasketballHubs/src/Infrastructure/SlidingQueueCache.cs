using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    /// <summary>
    /// Remembers the last <see cref="Capacity"/> distinct items; Add answers whether an item is new
    /// (and then keeps it, dropping the oldest when full) or one of those remembered.
    /// </summary>
    public sealed class SlidingQueueCache<T> where T : IEquatable<T>
    {
        private readonly Queue<T> _queue;

        public SlidingQueueCache(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(capacity), capacity, "Capacity must be greater than 0.");
            }

            _queue = new Queue<T>(capacity);
            Capacity = capacity;
        }

        public int Capacity { get; }

        public bool Add(T item)
        {
            lock (_queue)
            {
                if (_queue.Contains(item))
                {
                    return false;
                }

                if (_queue.Count == Capacity)
                {
                    _queue.Dequeue();
                }

                _queue.Enqueue(item);
                return true;
            }
        }
    }
}
