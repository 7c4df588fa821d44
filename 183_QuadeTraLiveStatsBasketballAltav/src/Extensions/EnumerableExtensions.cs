/*
 * Sequence helpers: wrapping items in a ReadOnlySet, pairing two sequences of unequal length with
 * default fill, and flattening game actions together with their descendants.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions
{
    internal static class EnumerableExtensions
    {
        public static ReadOnlySet<T> ToReadOnlySet<T>(this IEnumerable<T> items) => new ReadOnlySet<T>(items);

        public static IEnumerable<TResult> ZipWithDefault<TFirst, TSecond, TResult>(this IEnumerable<TFirst> first,
                                                                                    IEnumerable<TSecond> second,
                                                                                    Func<TFirst, TSecond, TResult>
                                                                                        selector)
        {
            // Both enumerators are disposed when the consuming loop ends or stops early.
            using (var enum1 = first.GetEnumerator())
            using (var enum2 = second.GetEnumerator())
            {
                bool hasFirst, hasSecond;
                // The non-short-circuit & advances both enumerators every round, so when one runs
                // out the other's current item is already fetched and is emitted first below.
                // Example: [1,2,3] with [a] yields (1,a), (2,default), (3,default).
                while ((hasFirst = enum1.MoveNext()) & (hasSecond = enum2.MoveNext()))
                {
                    yield return selector(enum1.Current, enum2.Current);
                }

                if (hasFirst && !hasSecond)
                {
                    yield return selector(enum1.Current, default(TSecond));
                    while (enum1.MoveNext())
                    {
                        yield return selector(enum1.Current, default(TSecond));
                    }
                }
                else if (!hasFirst && hasSecond)
                {
                    yield return selector(default(TFirst), enum2.Current);
                    while (enum2.MoveNext())
                    {
                        yield return selector(default(TFirst), enum2.Current);
                    }
                }

            }
        }

        /// <summary>
        /// Yields each item immediately followed by whatever GetDescendants returns for it, before
        /// moving to the next item.
        /// </summary>
        public static IEnumerable<GameAction> WithDescendants(this IEnumerable<GameAction> items)
        {
            foreach (var item in items)
            {
                yield return item;

                foreach (var child in item.GetDescendants())
                {
                    yield return child;
                }
            }
        }
    }
}
