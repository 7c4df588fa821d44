/*
 * Sequence helpers: a ForEach that applies an action to each item, conversion to a ReadOnlySet,
 * and a zip that pads the shorter sequence with default values instead of stopping at the shorter
 * end.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Core
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // A null action is a no-op, and the sequence is not enumerated at all in that case.
            if (action is null)
            {
                return;
            }

            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        public static ReadOnlySet<T> ToReadOnlySet<T>(this IEnumerable<T> items)
        {
            return new ReadOnlySet<T>(items);
        }

        public static IEnumerable<TResult> ZipWithDefault<TFirst, TSecond, TResult>(
            this IEnumerable<TFirst> items,
            IEnumerable<TSecond> other,
            Func<TFirst, TSecond, TResult> selector)
        {
            // Because the method is an iterator, these checks run only when enumeration starts,
            // not at the call itself.
            Guard.ArgumentNotNull(items, nameof(items));
            Guard.ArgumentNotNull(other, nameof(other));
            Guard.ArgumentNotNull(selector, nameof(selector));

            using (var firstEnumerator = items.GetEnumerator())
            using (var secondEnumerator = other.GetEnumerator())
            {
                bool hasFirst;
                bool hasSecond;
                // The non-short-circuit & advances both enumerators on every pass, so each flag
                // holds the state of its own sequence when the loop ends.
                while ((hasFirst = firstEnumerator.MoveNext()) & (hasSecond = secondEnumerator.MoveNext()))
                {
                    yield return selector(firstEnumerator.Current, secondEnumerator.Current);
                }

                // The element that ended the loop must be yielded before advancing again; for
                // example [1,2,3] with ["a"] gives (1,a), (2,default), (3,default).
                if (hasFirst)
                {
                    yield return selector(firstEnumerator.Current, default);

                    while (firstEnumerator.MoveNext())
                    {
                        yield return selector(firstEnumerator.Current, default);
                    }
                }
                else if (hasSecond)
                {
                    yield return selector(default, secondEnumerator.Current);

                    while (secondEnumerator.MoveNext())
                    {
                        yield return selector(default, secondEnumerator.Current);
                    }
                }
            }
        }
    }
}
