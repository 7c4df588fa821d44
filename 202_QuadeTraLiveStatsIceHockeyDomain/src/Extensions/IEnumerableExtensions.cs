/*
 * Sequence helpers that drop elements with a repeated key and order elements by their key's
 * position in an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions
{
	public static class IEnumerableExtensions
	{
		public static IEnumerable<TSource> DistinctBy<TSource, TKey> (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			var knownKeys = new HashSet<TKey> ();
			foreach (var element in source) {
				// Add returns false for a key already seen, so the first element with each key
				// wins.
				if (knownKeys.Add (keySelector (element))) {
					yield return element;
				}
			}
		}

		public static IOrderedEnumerable<TSource> OrderByListValues<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, TKey[] orderedValues)
		{
			// Keys missing from orderedValues get index -1 and sort before all listed keys.
			return source.OrderBy (a => Array.IndexOf (orderedValues, keySelector (a)));
		}
	}
}
