/*
 * Court coordinate stored as integer X and Y, each checked by Guard against 0 to 100 before
 * storing, and compared by value on both.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class CourtPoint : ValueObjectBase
    {
        public int X { get; }

        public int Y { get; }

        public CourtPoint(int x, int y)
        {
            Guard.ArgumentWithinRange(x, 0, 100, nameof(x));
            Guard.ArgumentWithinRange(y, 0, 100, nameof(y));

            X = x;
            Y = y;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return X;
            yield return Y;
        }
    }
}
