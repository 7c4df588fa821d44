/*
 * Keeps uniquely keyed items in one ordered linked list. A dictionary maps each key to its list
 * node, so lookups, inserts beside a known item and removals do not scan the list. Each insert
 * registers the key before linking the node, so a rejected ID leaves the list unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Core
{
    public class KeyedList<TKey, TItem> : IReadOnlyCollection<TItem>
        where TItem : class, IIdentifiable<TKey>
    {
        private readonly LinkedList<TItem> _list = new LinkedList<TItem>();
        private readonly Dictionary<TKey, LinkedListNode<TItem>> _dictionary = new Dictionary<TKey, LinkedListNode<TItem>>();

        public KeyedList()
        {
        }

        public KeyedList(IEnumerable<TItem> items)
        {
            Guard.ArgumentNotNull(items, nameof(items));

            foreach (var item in items)
            {
                Add(item);
            }
        }

        public int Count => _list.Count;

        public TItem this[TKey key]
        {
            // Throws KeyNotFoundException for an unknown key.
            get => _dictionary[key].Value;

            set
            {
                Guard.ArgumentNotNull(value, nameof(value));

                // The key must equal value.Id under the dictionary's comparer, keeping each entry
                // stored under its item's own ID.
                if (!_dictionary.Comparer.Equals(key, value.Id))
                {
                    throw new ArgumentException("The ID of new item differs from the index key.");
                }

                if (_dictionary.TryGetValue(key, out var node))
                {
                    // Replaces the item in place, keeping its position.
                    node.Value = value;
                }
                else
                {
                    // An unknown key is appended at the end.
                    Add(value);
                }
            }
        }

        public bool TryGetItem(TKey key, out TItem item)
        {
            if (!_dictionary.TryGetValue(key, out var node))
            {
                item = null;
                return false;
            }
            item = node.Value;
            return true;
        }

        public TItem First => _list.First?.Value;

        public TItem Last => _list.Last?.Value;

        public TItem Previous(TKey key) => _dictionary[key].Previous?.Value;

        public TItem Next(TKey key) => _dictionary[key].Next?.Value;

        public void AddFirst(TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            // Registering first means a null or duplicate ID throws before the list changes.
            var node = AddToDictionary(item);
            _list.AddFirst(node);
        }

        public void Add(TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var node = AddToDictionary(item);
            _list.AddLast(node);
        }

        public void AddBefore(TKey key, TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var relatedNode = _dictionary[key]; // Validate the key.

            var node = AddToDictionary(item);
            _list.AddBefore(relatedNode, node);
        }

        public void AddAfter(TKey key, TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var relatedNode = _dictionary[key]; // Validate the key.

            var node = AddToDictionary(item);
            _list.AddAfter(relatedNode, node);
        }

        public bool Contains(TKey key) => _dictionary.ContainsKey(key);

        public bool Remove(TKey key)
        {
            if (!_dictionary.TryGetValue(key, out var node))
            {
                return false;
            }

            _dictionary.Remove(key);
            // The stored node lets removal unlink it without searching the list.
            _list.Remove(node);
            return true;
        }

        public void Clear()
        {
            _dictionary.Clear();
            _list.Clear();
        }

        /// <summary>
        /// Enumerates in list order from First to Last.
        /// </summary>
        public IEnumerator<TItem> GetEnumerator() => ((IEnumerable<TItem>)_list).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IEnumerable<TItem> EnumerateFrom(TKey key)
        {
            // This is an iterator, so the lookup and any KeyNotFoundException happen on the first
            // MoveNext, not at call time.
            var node = _dictionary[key];
            do
            {
                yield return node.Value;
                node = node.Next;
            }
            while (node != null);
        }

        /// <summary>
        /// Yields nothing for an empty list.
        /// </summary>
        public IEnumerable<TItem> ReverseEnumerate()
        {
            var node = _list.Last;
            while (node != null)
            {
                yield return node.Value;
                node = node.Previous;
            }
        }

        public IEnumerable<TItem> ReverseEnumerateFrom(TKey key)
        {
            var node = _dictionary[key];
            do
            {
                yield return node.Value;
                node = node.Previous;
            }
            while (node != null);
        }

        /// <summary>
        /// Moves one item to its place by the comparer, scanning only until a bounding neighbour,
        /// so the list ends up sorted only if the other items already were. Returns whether it
        /// moved.
        /// </summary>
        public bool UpdateItemOrderPosition(TKey key, IComparer<TItem> comparer = null)
        {
            if (comparer == null)
            {
                comparer = Comparer<TItem>.Default;
            }

            var node = _dictionary[key];
            var list = node.List;

            // Check forward.
            var nextNode = node.Next;
            // Equal items are passed over: for 3,8,5,8,9 and the first 8, it passes 5 and 8 and
            // stops at 9, giving 3,5,8,8,9.
            while (nextNode != null && comparer.Compare(node.Value, nextNode.Value) >= 0)
            {
                nextNode = nextNode.Next;
            }
            // A null nextNode means no successor is larger, so the item belongs last.
            var previousNode = nextNode?.Previous ?? list.Last;
            if (previousNode != node)
            {
                list.Remove(node);
                list.AddAfter(previousNode, node);
                return true;
            }

            // Check backward.
            previousNode = node.Previous;
            // For 2,6,1 and item 1 the forward check finds no move, then this passes 6 and 2, so
            // the item goes before 2, giving 1,2,6.
            while (previousNode != null && comparer.Compare(node.Value, previousNode.Value) < 0)
            {
                previousNode = previousNode.Previous;
            }
            nextNode = previousNode?.Next ?? list.First;
            if (nextNode == node)
            {
                return false;
            }
            list.Remove(node);
            list.AddBefore(nextNode, node);
            return true;
        }

        private LinkedListNode<TItem> AddToDictionary(TItem item)
        {
            var node = new LinkedListNode<TItem>(item);
            try
            {
                // Dictionary.Add throws ArgumentNullException for a null key and ArgumentException
                // for a duplicate one.
                _dictionary.Add(item.Id, node);
            }
            catch (ArgumentNullException)
            {
                throw new ArgumentException("The ID of the specified item is null.");
            }
            return node;
        }
    }
}
