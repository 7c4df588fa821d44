/*
 * Copies a sequence of identifiable items into a new KeyedList by adding each one in enumeration
 * order, so the source is enumerated once, eagerly, when this is called.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public static class EnumerableExtensions
    {
        public static KeyedList<TKey, TValue> ToKeyedList<TKey, TValue>(this IEnumerable<TValue> items)
            where TValue : class, IIdentifiable<TKey>
        {
            var keyedList = new KeyedList<TKey, TValue>();

            foreach (var item in items)
            {
                keyedList.Add(item);
            }

            return keyedList;
        }
    }
}
