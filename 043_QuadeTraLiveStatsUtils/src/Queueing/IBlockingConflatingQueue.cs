/*
 * Two disposable queue contracts, one without and one with a key type. Items go in through
 * Enqueue, and TryDequeueAndAct hands an item to a callback, taking a waitTime and returning a
 * bool. The keyed form adds discard, ignore and replace events.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Queueing
{
    public interface IBlockingConflatingQueue<TItem> : IDisposable
    {
        void Enqueue(TItem item);
        bool TryDequeueAndAct(Action<TItem> callback, TimeSpan waitTime);
    }

    public interface IBlockingConflatingQueue<TItem, out TKey> : IDisposable
    {
        event ConflatingQueueEvent<TItem, TKey> OnMessageDiscarded;
        event ConflatingQueueEvent<TItem, TKey> OnMessageIgnored;
        event ConflatingQueueReplaceEvent<TItem, TKey> OnMessageReplaced;

        void Enqueue(TItem item);
        bool TryDequeueAndAct(Action<TItem> callback, TimeSpan waitTime);
    }
}
