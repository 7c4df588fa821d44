using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Core
{
    /// <summary>
    ///     An implementation of read-only HashSet, supporting copy-on-write as necessary. <see cref="HashSet{T}" />, as do
    ///     all .NET collections, have reference semantics, so data is shared between different instances of value objects
    ///     which, in effect, makes <see cref="GetHashCode" />, <see cref="Equals" />, <see cref="M:ToString" />, etc. change
    ///     their output based on the sharing instance.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    public sealed class ReadOnlySet<T> : Equatable, IReadOnlyCollection<T>, ICollection<T>, IEquatable<ReadOnlySet<T>>
    {
        /// <summary>
        /// This set is never changed after construction. Every change copies it into a new
        /// instance, so instances can share references to each other.
        /// </summary>
        private readonly HashSet<T> _items;

        private ReadOnlySet(HashSet<T> items)
        {
            _items = items;
        }

        public ReadOnlySet()
            : this(new HashSet<T>())
        {
        }

        /// <summary>
        /// Duplicates in items are collapsed, and the default equality comparer is used.
        /// </summary>
        public ReadOnlySet(IEnumerable<T> items)
            : this(new HashSet<T>(items))
        {
        }

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(ReadOnlySet<T> other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            // Compares contents without regard to order, so two sets built in different orders are
            // equal.
            return _items.SetEquals(other._items);
        }

        /// <summary>Determines whether the specified instance is considered equal to the current instance.</summary>
        /// <param name="obj">The object to compare with the current instance. </param>
        /// <filterpriority>2
        ///     </filterpriority>
        /// <returns>true if <paramref name="obj" /> is considered equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ReadOnlySet<T>);
        }

        /// <summary>Serves as the default hash function. </summary>
        /// <filterpriority>2
        ///     </filterpriority>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the items, consistent with Equals, so equal sets give equal
            // hashes.
            return CalculateHashCode(_items);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Yields nothing, because Equals and GetHashCode are overridden to use the set
            // contents.
            yield break;
        }

        #region Explicit interface implementation

        void ICollection<T>.Add(T item)
        {
            // Hidden behind the interface because mutation would break the sharing between
            // instances. The public Add returns a new set.
            throw MakeNotSupportedException();
        }

        #endregion

        /// <summary>
        ///     Adds an item to the set. If the item is contained in the current instance already, the call will be ignored
        ///     and the current instance returned. Otherwise, a new instance of <see cref="ReadOnlySet{T}" /> with the added
        ///     item will be created and returned.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <returns>
        ///     The current instance if the <paramref name="item" /> is already contained in the set;
        ///     otherwise, a new <see cref="ReadOnlySet{T}" /> with the added item.
        /// </returns>
        public ReadOnlySet<T> Add(T item)
        {
            if (Contains(item))
            {
                // Returns the same instance, so callers can use reference equality to detect "no
                // change".
                return this;
            }

            return new ReadOnlySet<T>(new HashSet<T>(_items) { item });
        }

        /// <summary>
        ///     Throws <see cref="NotSupportedException" />.
        /// </summary>
        /// <exception cref="NotSupportedException">Always.</exception>
        public void Clear()
        {
            throw MakeNotSupportedException();
        }

        /// <summary>
        ///     Determines whether the set contains the specified item.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>
        ///     <see langword="true" /> if the set contains the specified item; otherwise, <see langword="false" />.
        /// </returns>
        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        /// <summary>
        ///     Copies the contents of the current collection to an array.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="arrayIndex">The starting index inside the target array where the items should be copied to.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        #region Explicit interface implementation

        bool ICollection<T>.Remove(T item)
        {
            throw MakeNotSupportedException();
        }

        #endregion

        /// <summary>
        ///     Removes an item from the set. If the item is not contained in the current instance, the call will be
        ///     ignored and the current instance returned. Otherwise, a new instance of <see cref="ReadOnlySet{T}" /> with
        ///     the item removed from it will be created and returned.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>
        ///     The current instance if the <paramref name="item" /> is not contained in the set;
        ///     otherwise, a new <see cref="ReadOnlySet{T}" /> without the item.
        /// </returns>
        public ReadOnlySet<T> Remove(T item)
        {
            if (!Contains(item))
            {
                return this;
            }

            var items = new HashSet<T>(_items);
            items.Remove(item);
            return new ReadOnlySet<T>(items);
        }

        /// <summary>
        ///     Removes all elements in the specified collection from the current set.
        /// </summary>
        /// <param name="excluded">The collection of items to remove from the set.</param>
        /// <returns>
        ///     A new instance of <see cref="ReadOnlySet{T}" /> with elements in the specified collection removed, if any.
        /// </returns>
        public ReadOnlySet<T> Except(IEnumerable<T> excluded)
        {
            // Always allocates a new set, even when nothing is removed.
            return new ReadOnlySet<T>(_items.Except(excluded));
        }

        /// <summary>
        ///     Creates a set that contains all elements that are present in either the current set or the specified
        ///     collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        /// <returns>
        ///     A new instance of <see cref="ReadOnlySet{T}" /> containing all elements present in either the current set or the
        ///     specified collection.
        /// </returns>
        public ReadOnlySet<T> Union(IEnumerable<T> other)
        {
            // Duplicates from the concatenation are removed by the HashSet constructor.
            return new ReadOnlySet<T>(_items.Concat(other));
        }

        public int Count => _items.Count;

        public bool IsReadOnly => true;

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IReadOnlyCollection<T>.Count => Count;

        private static NotSupportedException MakeNotSupportedException()
        {
            return new NotSupportedException("Method is not supported by read-only collection.");
        }
    }
}
