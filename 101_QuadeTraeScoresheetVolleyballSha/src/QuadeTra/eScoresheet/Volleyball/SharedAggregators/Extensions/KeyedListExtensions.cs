/*
 * Lazily walks a keyed list from its first item and yields each item that comes before the one
 * whose id equals the key. If the first item already matches, nothing is yielded.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.Extensions;

public static class KeyedListExtensions
{
    public static IEnumerable<TItem> EnumerateTo<TKey, TItem>(this KeyedList<TKey, TItem> keyedList, TKey key)
        where TItem : class, IIdentifiable<TKey>
    {
        var currentItem = keyedList.First;
        while (!currentItem.Id.Equals(key))
        {
            yield return currentItem;
            currentItem = keyedList.Next(currentItem.Id);
        }
    }
}
