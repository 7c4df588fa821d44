/*
 * Delegates for queue notifications: a replacement with its key and the added and removed items,
 * or an item with its key and two sizes.
 */
namespace QuadeTra.LiveStats.Utils.Queueing
{
    public delegate void ConflatingQueueReplaceEvent<in TItem, in TKey>(TKey id, TItem itemAdded, TItem itemRemoved);
    public delegate void ConflatingQueueEvent<in TItem, in TKey>(TItem item, TKey id, int queueSize, int storeSize);
}
