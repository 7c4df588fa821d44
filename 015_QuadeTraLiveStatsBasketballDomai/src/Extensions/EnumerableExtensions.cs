/*
 * Flattens game actions lazily, yielding each action followed at once by its descendants, before
 * moving to the next action.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using System.Collections.Generic;

	internal static class EnumerableExtensions
	{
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
