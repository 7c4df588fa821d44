/*
 * Sequence, keyed-list and time helpers: an inclusive take-while, maximum selection with and
 * without ties, get-or-add on a KeyedList, and rounding a TimeSpan up to whole minutes.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Aggregators
{
    public static class Extensions
    {
        public static IEnumerable<T> TakeWhileInclusive<T>(this IEnumerable<T> sequence, Func<T, bool> predicate)
        {
            foreach (T item in sequence)
            {
                // The first item that fails the predicate is still yielded before stopping. For
                // [1, 2, 5, 3] with x < 3, the output is 1, 2, 5.
                if (!predicate(item))
                {
                    yield return item;
                    yield break;
                }

                yield return item;
            }
        }

        public static T MaxBy<T, TBy>(this IEnumerable<T> items, Func<T, TBy> valueProvider)
            where TBy : IComparable<TBy>
        {
            // Ties keep the later item, because a zero comparison picks i2. An empty sequence
            // throws, because this Aggregate overload has no seed.
            return items.Aggregate((i1, i2) => valueProvider(i1).CompareTo(valueProvider(i2)) > 0 ? i1 : i2);
        }

        public static IList<T> MaxByMultiple<T, TBy>(this IEnumerable<T> items, Func<T, TBy> valueProvider)
            where TBy : IComparable<TBy>
        {
            // Collects every item that shares the largest value, in input order. A strictly larger
            // value starts a fresh list, and an empty input gives an empty list.
            return items.Aggregate(new List<T>(), (total, item) =>
                {
                    if (total.Count == 0)
                    {
                        total.Add(item);
                        return total;
                    }

                    var result = valueProvider(total[0]).CompareTo(valueProvider(item));
                    if (result == 0)
                    {
                        total.Add(item);
                        return total;
                    }

                    return result < 0 ? new List<T> { item } : total;
                }
            );
        }

        public static TItem GetOrCreateItem<TKey, TItem>(this KeyedList<TKey, TItem> keyedList, TKey key, Func<TKey, TItem> createItem)
            where TItem : class, IIdentifiable<TKey>
        {
            // The factory runs only when the key is missing, and its item is added to the list
            // before being returned.
            if (!keyedList.TryGetItem(key, out TItem item))
            {
                item = createItem(key);
                keyedList.Add(item);
            }

            return item;
        }

        public static TimeSpan CeilingToTimeSpanMinutes(this TimeSpan timeSpan)
        {
            // Rounds up to the next whole minute: 90 min 20 s becomes 91 min, while exactly 90 min
            // stays 90.
            return TimeSpan.FromMinutes(Math.Ceiling(timeSpan.TotalMinutes));
        }

        public static int CeilingToMinutes(this TimeSpan timeSpan)
        {
            return (int)Math.Ceiling(timeSpan.TotalMinutes);
        }
    }
}
