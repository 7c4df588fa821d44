/*
 * Sequence helpers that run an action over each item, wrap items in a ReadOnlySet, and pair two
 * sequences element by element, padding the shorter one with default values.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Core.Extensions
{
    public static class EnumberableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // A null action makes the call a no-op without enumerating, but a null sequence still
            // throws once foreach starts.
            if (action == null)
                return;

            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        public static ReadOnlySet<T> ToReadOnlySet<T>(this IEnumerable<T> items)
        {
            return new ReadOnlySet<T>(items);
        }

        public static IEnumerable<TResult> ZipWithDefault<TFirst, TSecond, TResult>(this IEnumerable<TFirst> items, IEnumerable<TSecond> other, Func<TFirst, TSecond, TResult> selector)
        {
            // Because this is an iterator method, these checks run only when enumeration begins,
            // not when the method is called.
            Guard.ArgumentNotNull(items, nameof(items));
            Guard.ArgumentNotNull(other, nameof(other));
            Guard.ArgumentNotNull(selector, nameof(selector));

            using (var enum1 = items.GetEnumerator())
            using (var enum2 = other.GetEnumerator())
            {
                bool f1, f2;
                // The non-short-circuit & advances both enumerators on every pass. When one
                // sequence runs out, the other has already moved onto its next item, so that item
                // is yielded before the remaining loop. For example, [1,2,3] with [a] gives (1,a),
                // (2,default), (3,default).
                while ((f1 = enum1.MoveNext()) & (f2 = enum2.MoveNext()))
                    yield return selector(enum1.Current, enum2.Current);

                if (f1)
                {
                    yield return selector(enum1.Current, default(TSecond));
                    while (enum1.MoveNext())
                        yield return selector(enum1.Current, default(TSecond));
                }
                else if (f2)
                {
                    yield return selector(default(TFirst), enum2.Current);
                    while (enum2.MoveNext())
                        yield return selector(default(TFirst), enum2.Current);
                }
            }
        }
    }
}
