/*
 * Value object pairing a required court point with its area and scoring value, compared by value,
 * plus a null-tolerant helper for spotting a changed location.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class CourtLocation : ValueObjectBase
    {
        public CourtPoint Point { get; }

        public CourtArea Area { get; }

        public ScoringPoints Points { get; }

        public CourtLocation(CourtPoint point, CourtArea area, ScoringPoints points)
        {
            // Only the point is guarded; area and points are stored as given.
            Guard.ArgumentNotNull(point, nameof(point));

            Point = point;
            Area = area;
            Points = points;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Point;
            yield return Area;
            yield return Points;
        }

        /// <summary>
        /// Two nulls count as the same and exactly one null as different; otherwise value equality
        /// on point, area and points decides.
        /// </summary>
        public static bool AreLocationsDifferent(CourtLocation a, CourtLocation b)
        {
            if (a == null && b == null)
                return false;

            if (a == null || b == null)
                return true;

            return !a.Equals(b);
        }
    }
}
