/*
 * Reports whether a sequence repeats an element under T's default equality, stopping at the first
 * repeat.
 */
namespace QuadeTra.LiveStats.Domain;

public static class EnumerableExtensions
{
    public static bool HasDuplicates<T>(this IEnumerable<T> items)
    {
        var seenSoFar = new HashSet<T>();
        foreach (var i in items)
        {
            // Add returns false for a value already seen; for example, [1, 2, 1] returns true at
            // the third item.
            if (!seenSoFar.Add(i))
            {
                return true;
            }
        }
        return false;
    }
}
