/*
 * Lazy LINQ-style helper that yields exactly numberOfItems elements. It truncates a longer source
 * and pads a shorter one with freshly created defaults.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Extensions
{
    using System;
    using System.Collections.Generic;

    internal static class EnumerableExtensions
    {
        /// <summary>
        /// For example, with source [a, b, c], n = 2 yields a, b, and n = 5 yields a, b, c, d1, d2.
        /// The initializer runs once per padded item, and zero or negative n yields nothing.
        /// </summary>
        public static IEnumerable<T> GetSubListFilledIfShorter<T>(
            this IEnumerable<T> source,
            int numberOfItems,
            Func<T> defaultInitializer)
        {
            var itemIndex = 0;

            foreach (var item in source)
            {
                if (itemIndex >= numberOfItems)
                {
                    break;
                }

                yield return item;
                itemIndex++;
            }

            for (var i = itemIndex; i < numberOfItems; i++)
            {
                yield return defaultInitializer();
            }
        }

        public static IEnumerable<T> GetSubListFilledIfShorterOrNull<T>(this IEnumerable<T> source, int numberOfItems,
            Func<T> defaultInitializer)
        {
            // A null source is treated as empty, so the result is all defaults.
            return (source ?? new T[0]).GetSubListFilledIfShorter(numberOfItems, defaultInitializer);
        }
    }
}
