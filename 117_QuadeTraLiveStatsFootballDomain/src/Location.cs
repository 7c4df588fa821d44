/*
 * Immutable pitch coordinate whose X and Y are each checked by Guard against the 0 to 100 range.
 * Two locations are equal when both coordinates match.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain;

public class Location : ValueObjectBase
{
    public int X { get; }

    public int Y { get; }

    public Location(int x, int y)
    {
        Guard.ArgumentWithinRange(x, 0, 100, nameof(x));
        Guard.ArgumentWithinRange(y, 0, 100, nameof(y));

        X = x;
        Y = y;
    }

    public static Location Center()
    {
        // Midpoint of the 0 to 100 range on both axes.
        return new Location(50, 50);
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return X;
        yield return Y;
    }
}
