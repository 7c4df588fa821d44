/*
 * Holds a court position as integer X and Y coordinates together with its court area and scoring
 * points.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class CourtLocationInfo
    {
        public int X { get; }
        public int Y { get; }
        public CourtArea Area { get; }
        public ScoringPoints Points { get; }

        public CourtLocationInfo(int x, int y, CourtArea area, ScoringPoints points)
        {
            // Both coordinates are checked against 0 to 100 before any field is set.
            Guard.ArgumentWithinRange(x, 0, 100, nameof(x));
            Guard.ArgumentWithinRange(y, 0, 100, nameof(y));

            X = x;
            Y = y;
            Area = area;
            Points = points;
        }
    }
}
