/*
 * Keeps uniquely keyed items in an ordered tree. Top-level items sit in one linked list, each item
 * may own a linked list of children, and one dictionary maps every key at any depth to its list
 * node. Inserts register the key first and then link the node into the right list. Removals
 * unregister a whole subtree. Traversals walk the tree in depth-first pre-order, forward or
 * backward, and can be limited to a subtree or to one sibling list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Core
{
    public sealed class HierarchicalKeyedList<TKey, TItem> : IReadOnlyCollection<TItem>
        where TItem : class, IIdentifiable<TKey>
    {
        /// <summary>
        /// Holds only top-level nodes; nested nodes live in their parent's SubItems list.
        /// </summary>
        private readonly LinkedList<NodeData> _list = new LinkedList<NodeData>();
        /// <summary>
        /// Holds every node at every depth, so one lookup reaches any item whatever its nesting.
        /// </summary>
        private readonly Dictionary<TKey, LinkedListNode<NodeData>> _dictionary = new Dictionary<TKey, LinkedListNode<NodeData>>();

        public HierarchicalKeyedList()
        {
        }

        public HierarchicalKeyedList(IEnumerable<TItem> items)
        {
            Guard.ArgumentNotNull(items, nameof(items));

            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Counts descendants too: one top-level item with two children gives 3.
        /// </summary>
        public int Count => _dictionary.Count;

        public TItem this[TKey key]
        {
            // Throws KeyNotFoundException for an unknown key; TryGetItem avoids that.
            get => _dictionary[key].Value.Item;

            set
            {
                Guard.ArgumentNotNull(key, nameof(key));
                Guard.ArgumentNotNull(value, nameof(value));

                // The key must equal value.Id under the dictionary's comparer, or the item would
                // be stored under a key that is not its own ID.
                if (!_dictionary.Comparer.Equals(key, value.Id))
                {
                    throw new ArgumentException("The ID of new item differs from the index key.");
                }

                if (_dictionary.TryGetValue(key, out var node))
                {
                    // Swapping only the item keeps the node's position, parent and children
                    // unchanged.
                    node.Value.Item = value;
                }
                else
                {
                    // An unknown key is appended at the end of the top level, never under a
                    // parent.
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
            item = node.Value.Item;
            return true;
        }

        public TItem First => _list.First?.Value.Item;

        /// <summary>
        /// Descends through last children: with A holding B and C, and C holding D, Last is D, the
        /// final item in pre-order.
        /// </summary>
        public TItem Last => GetLastNode(_list)?.Value.Item;

        /// <summary>
        /// Moves to the previous sibling's last descendant, or to the parent from a first child,
        /// so this is the exact reverse of Next.
        /// </summary>
        public TItem Previous(TKey key) => Previous(_dictionary[key])?.Value.Item;

        /// <summary>
        /// Pre-order successor: first child, else next sibling, else the next sibling of the
        /// nearest ancestor that has one; null after the final item.
        /// </summary>
        public TItem Next(TKey key) => Next(_dictionary[key], null)?.Value.Item;

        /// <summary>
        /// Stays within one sibling list and never moves up or down a level; null at the list's
        /// start.
        /// </summary>
        public TItem PreviousSibling(TKey key) => _dictionary[key].Previous?.Value.Item;

        public TItem NextSibling(TKey key) => _dictionary[key].Next?.Value.Item;

        public void AddFirst(TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            // Registering first means a null or duplicate ID throws before any list is changed.
            var node = AddToDictionary(item);
            _list.AddFirst(node);
        }

        public void Add(TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var node = AddToDictionary(item);
            _list.AddLast(node);
        }

        public void AddSubItem(TKey key, TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            // The parent is looked up before registration, so an unknown parent key throws
            // KeyNotFoundException and leaves the item unregistered.
            var parentNode = _dictionary[key];

            var node = AddToDictionary(item);
            node.Value.Parent = parentNode;

            var subItems = parentNode.Value.SubItems;
            if (subItems == null)
            {
                // The child list is created on the first child. Removing children later leaves it
                // empty rather than null, which GetFirstSubItem and GetLastNode both accept.
                parentNode.Value.SubItems = subItems = new LinkedList<NodeData>();
            }
            subItems.AddLast(node);
        }

        public void AddBefore(TKey key, TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var relatedNode = _dictionary[key]; // Validate the key.

            var node = AddToDictionary(item);
            node.Value.Parent = relatedNode.Value.Parent;
            // Inserts into whichever list holds the related node, so the new item becomes a
            // sibling at the same depth and shares its Parent.
            relatedNode.List.AddBefore(relatedNode, node);
        }

        public void AddAfter(TKey key, TItem item)
        {
            Guard.ArgumentNotNull(item, nameof(item));

            var relatedNode = _dictionary[key]; // Validate the key.

            var node = AddToDictionary(item);
            node.Value.Parent = relatedNode.Value.Parent;
            // Uses the related node's own list, so this works at any depth as AddBefore does.
            relatedNode.List.AddAfter(relatedNode, node);
        }

        public bool Contains(TKey key) => _dictionary.ContainsKey(key);

        public bool Remove(TKey key)
        {
            if (!_dictionary.TryGetValue(key, out var node))
            {
                return false;
            }

            _dictionary.Remove(key);
            // Descendants' keys go too, so Contains is false for the whole removed subtree.
            RemoveSubItems(node.Value);
            // Detaches the node from whichever list holds it, the top level or its parent's
            // children.
            node.List.Remove(node);
            return true;
        }

        public void Clear()
        {
            _dictionary.Clear();
            // Only the top-level list needs clearing; nested lists are reachable only through the
            // dropped nodes.
            _list.Clear();
        }

        public IEnumerable<TItem> GetSubItems(TKey key)
        {
            // This method is not an iterator, so an unknown key throws here at call time rather
            // than on the first MoveNext.
            var node = _dictionary[key];
            // Passing the node as root stops Next from climbing past it, so only its descendants
            // are yielded, in pre-order.
            return Enumerate(GetFirstSubItem(node), n => Next(n, node));
        }

        public IEnumerable<TItem> GetImmediateSubItems(TKey key)
        {
            // Yields direct children only; nothing when there are none.
            return Enumerate(GetFirstSubItem(_dictionary[key]), node => node.Next);
        }

        /// <summary>
        /// Null for a top-level item.
        /// </summary>
        public TItem GetParent(TKey key) => _dictionary[key].Value.Parent?.Value.Item;

        public IEnumerator<TItem> GetEnumerator()
        {
            return Enumerate(_list.First, n => Next(n, null)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IEnumerable<TItem> EnumerateFrom(TKey key)
        {
            // Continues past the node's own subtree into the rest of the tree until the final
            // item.
            return Enumerate(_dictionary[key], n => Next(n, null));
        }

        public IEnumerable<TItem> EnumerateSiblingsFrom(TKey key)
        {
            return Enumerate(_dictionary[key], node => node.Next);
        }

        public IEnumerable<TItem> ReverseEnumerate()
        {
            // Reverse pre-order, from the deepest last item back to First.
            return Enumerate(GetLastNode(_list), Previous);
        }

        public IEnumerable<TItem> ReverseEnumerateFrom(TKey key)
        {
            // Walks back through earlier siblings' subtrees and up into ancestors, ending at the
            // first top-level item.
            return Enumerate(_dictionary[key], Previous);
        }

        public IEnumerable<TItem> ReverseEnumerateSiblingsFrom(TKey key)
        {
            return Enumerate(_dictionary[key], node => node.Previous);
        }

        /// <summary>
        /// Moves one item within its own sibling list, carrying its children. Scanning stops at the
        /// first neighbour that bounds it, so the list ends up sorted only if the other siblings
        /// already were. Returns whether the item moved.
        /// </summary>
        public bool UpdateItemOrderPosition(TKey key, IComparer<TItem> comparer = null)
        {
            if (comparer == null)
            {
                // This default needs TItem to implement IComparable<TItem> or IComparable once two
                // items are compared.
                comparer = Comparer<TItem>.Default;
            }

            var node = _dictionary[key];
            var list = node.List;

            // Check forward.
            var nextNode = node.Next;
            // Skips smaller or equal successors: for siblings 5,2,3,7 and item 5 it passes 2 and 3
            // and stops at 7, so previousNode is 3 and the order becomes 2,3,5,7.
            while (nextNode != null && comparer.Compare(node.Value.Item, nextNode.Value.Item) >= 0)
            {
                nextNode = nextNode.Next;
            }
            // A null nextNode means no successor is larger, so the item belongs at the end.
            var previousNode = nextNode?.Previous ?? list.Last;
            if (previousNode != node)
            {
                list.Remove(node);
                list.AddAfter(previousNode, node);
                return true;
            }

            // Check backward.
            previousNode = node.Previous;
            // Skips larger predecessors: for 1,4,6,3 and item 3 it passes 6 and 4 and stops at 1,
            // then inserts before 4, giving 1,3,4,6.
            while (previousNode != null && comparer.Compare(node.Value.Item, previousNode.Value.Item) < 0)
            {
                previousNode = previousNode.Previous;
            }
            // A null previousNode means every predecessor is larger, so the item goes to the
            // front.
            nextNode = previousNode?.Next ?? list.First;
            if (nextNode == node)
            {
                return false;
            }
            list.Remove(node);
            list.AddBefore(nextNode, node);
            return true;
        }

        private LinkedListNode<NodeData> AddToDictionary(TItem item)
        {
            var node = new LinkedListNode<NodeData>(new NodeData(item));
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

        private void RemoveSubItems(NodeData nodeData)
        {
            if (nodeData.SubItems == null)
            {
                return;
            }

            try
            {
                foreach (var node in nodeData.SubItems)
                {
                    // Recursing first unregisters grandchildren before their parent.
                    RemoveSubItems(node);
                    _dictionary.Remove(node.Item.Id);
                }
            }
            finally
            {
                // Runs even if a removal throws, so the detached subtree keeps no child nodes.
                nodeData.SubItems.Clear();
            }
        }

        private static LinkedListNode<NodeData> Next(LinkedListNode<NodeData> node,
                                                     LinkedListNode<NodeData> root)
        {
            // Tries the first child, then the next sibling.
            var subItemsNode = GetFirstSubItem(node) ?? node.Next;
            // Climbs ancestors looking for one with a next sibling, stopping on reaching root;
            // with a null root it stops above the top level and returns null.
            while (subItemsNode == null && (node = node.Value.Parent) != root)
            {
                subItemsNode = node.Next;
            }
            return subItemsNode;
        }

        private static LinkedListNode<NodeData> Previous(LinkedListNode<NodeData> node)
        {
            // Reaches a parent only from a first child. Otherwise it returns the previous sibling's
            // last descendant, or the sibling itself when it has none.
            return node.Previous == null ? node.Value.Parent : GetLastNode(node.Previous.Value.SubItems) ?? node.Previous;
        }

        private static IEnumerable<TItem> Enumerate(LinkedListNode<NodeData> node,
                                                    Func<LinkedListNode<NodeData>, LinkedListNode<NodeData>> nextAccessor)
        {
            while (node != null)
            {
                yield return node.Value.Item;
                // The next node is computed only when the consumer asks for another item.
                node = nextAccessor(node);
            }
        }

        private static LinkedListNode<NodeData> GetLastNode(LinkedList<NodeData> list)
        {
            var node = list?.Last;
            if (node == null)
            {
                return null;
            }

            var subItems = node.Value.SubItems;
            // Recurses into the last child's own children until a node without children is found.
            var result = GetLastNode(subItems) ?? node;
            return result;
        }

        private static LinkedListNode<NodeData> GetFirstSubItem(LinkedListNode<NodeData> node)
        {
            // Null both when no child list exists and when it is empty.
            return node.Value.SubItems?.First;
        }

        /// <summary>
        /// One per item; Parent is null at top level and SubItems stays null until a first child is
        /// added.
        /// </summary>
        private class NodeData
        {
            public TItem Item { get; set; }

            public LinkedListNode<NodeData> Parent { get; set; }

            public LinkedList<NodeData> SubItems { get; set; }

            public NodeData(TItem item)
            {
                Item = item;
            }
        }
    }
}
