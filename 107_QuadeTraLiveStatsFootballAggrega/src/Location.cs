/*
 * Immutable integer pitch coordinate with value equality: the Equatable base compares the X and Y
 * components, so two instances with the same coordinates are equal.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Aggregators
{
    public sealed class Location : Equatable
    {
        public Location(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }

        public static Location Zero { get; } = new Location(0, 0);

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return X;
            yield return Y;
        }
    }
}
